/*
 * Describes one dialogue node: a speaker name, one or more lines of text, an optional portrait and
 * a list of int links to other nodes. The constructor overloads fill these in different
 * combinations, copying string and int arrays into the node's own lists one element at a time.
 * SetPortrait returns the node so it can be chained straight after a constructor. A new node
 * pauses by default and has a DisappearTime of 2.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[System.Serializable]
public class DialogueNode{
    public int ID;
    /// <summary>
    /// Int links; the overloads taking an int put one or more here, and the rest leave the list
    /// empty.
    /// </summary>
    public List<int> Next = new List<int>();
    public string Identifier = string.Empty;
    public DialogueType Type;
    public string Name = string.Empty;
    public List<string> Text = new List<string>();
    public Sprite Portrait;
    private DialogueTree owner;
    public bool Pause = true;
    public float DisappearTime = 2;
    /// <summary>
    /// XmlSerializer builds nodes with this and adds the file's lines and links to the lists it
    /// finds, so both lists start empty here.
    /// </summary>
    public DialogueNode(){
        return;
    }
    public DialogueNode(DialogueType t){
        Type = t;
        return;
    }
    public DialogueNode(DialogueType t, string n){
        Type = t;
        Name = n;
        return;
    }
    public DialogueNode(DialogueType t, string n, string[] txt){
        Type = t;
        Name = n;
        foreach (string s in txt){
            Text.Add(s);
        }
        return;
    }
    public DialogueNode(DialogueType t, string n, string txt){
        Type = t;
        Name = n;
        Text.Add(txt);
        return;
    }
    public DialogueNode(DialogueType t, string n, string[] txt, Sprite portrait, bool pause){
        Type = t;
        Name = n;
        foreach (string s in txt) {
            Text.Add(s);
        }
        Portrait = portrait;
        Pause = pause;
        return;
    }
    public DialogueNode(DialogueType t, string n, string txt, Sprite portrait, bool pause){
        Type = t;
        Name = n;
        Text.Add(txt);
        Portrait = portrait;
        Pause = pause;
        return;
    }
    public DialogueNode(DialogueType t, string n, string[] txt, int[] nxt){
        Type = t;
        Name = n;
        foreach (string s in txt){
            Text.Add(s);
        }
        foreach (int i in nxt) {
            Next.Add(i);
        }
        return;
    }
    public DialogueNode(DialogueType t, string n, string[] txt, int nxt){
        Type = t;
        Name = n;
        foreach (string s in txt){
            Text.Add(s);
        }
        Next.Add(nxt);
        return;
    }
    public DialogueNode(DialogueType t, string n, string txt, int nxt){
        Type = t;
        Name = n;
        Text.Add(txt);
        Next.Add(nxt);
        return;
    }
    /// <summary>
    /// Returning this lets a caller set the portrait inside one expression, as
    /// MapMover.SendDialogue does.
    /// </summary>
    public DialogueNode SetPortrait(Sprite portrait){
        Portrait = portrait;
        return this;
    }
}
