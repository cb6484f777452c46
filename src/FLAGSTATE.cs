/*
 * Three-valued flag state: TRUE, FALSE or DEFAULT.
 */
using UnityEngine;

public enum FLAGSTATE {TRUE, FALSE, DEFAULT};
