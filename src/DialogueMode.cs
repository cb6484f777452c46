/*
 * Lists three dialogue modes: text, choice and display.
 */
using UnityEngine;

public enum DialogueMode {TEXT, CHOICE, DISPLAY};
