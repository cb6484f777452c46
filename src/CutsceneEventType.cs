/*
 * Lists the thirteen kinds of cutscene event, such as move, talk or sound effect.
 */
using UnityEngine;

public enum CutsceneEventType {MOVE, TELEPORT, TALK, ANIMATION, ACTIVATION, INSTANTIATE, CLONE, DIRECT_MOVE, SOUND_EFFECT, SCREEN_SHAKE, SET_MUSIC, NEXT_SCENE, DISPLAY_NAME};
