/*
 * Lists three ways to pick moves: random, sequence or deck.
 */
using UnityEngine;

public enum MoveSelectionType {RANDOM, SEQUENCE, DECK};
