/*
 * Lists five routine kinds: sequence, selector, priority, iterator and PARALELL.
 */
using UnityEngine;

public enum RoutineType {SEQUENCE, SELECTOR, PRIORITY, ITERATOR, PARALELL};
