/*
 * Lists game flags; TESTFLAG is the only entry before COUNT.
 */
using UnityEngine;

public enum GameFlags {TESTFLAG, COUNT};
