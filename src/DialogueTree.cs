/*
 * Holds a named list of dialogue nodes and writes it as XML under a Dialogue root, with the nodes
 * inside a Nodes element, one Node item each.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Dialogue")]
public class DialogueTree{
    public string name;
    [XmlArray("Nodes")]
    [XmlArrayItem("Node")]
    public List<DialogueNode> Nodes = new List<DialogueNode>();
    public DialogueTree(DialogueNode[] list){
        foreach (DialogueNode n in list){
            Nodes.Add(n);
        }
        return;
    }
    public DialogueTree(){
        return;
    }
    public void ExportDialogue(string path) {
        Debug.Log("exporting Data");
        XmlSerializer serializer = new XmlSerializer(typeof(DialogueTree));
        // FileMode.Create overwrites any existing file, and ".xml" is appended, so the path Intro
        // writes Intro.xml.
        Stream str = new FileStream(path + ".xml", FileMode.Create);
        serializer.Serialize(str, this);
        str.Close();
        return;
    }
}
