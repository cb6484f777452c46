/*
 * Lists three trigger states: untriggered, triggering and triggered.
 */
using UnityEngine;

public enum TriggerState { UNTRIGGERED, TRIGGERING, TRIGGERED };
