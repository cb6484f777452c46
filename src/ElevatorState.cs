/*
 * Lists five elevator states, from closed through opening, open and closing.
 */
using UnityEngine;

public enum ElevatorState {CLOSED, CALLING, OPENING, OPEN, CLOSING};
