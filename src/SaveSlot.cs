/*
 * Drives one save-slot entry on the file-select screen. Start reads the slot's file with
 * BinaryFormatter into a GameData and treats a missing or unreadable file as empty. UpdateUI then
 * shows either the empty panel or the medals, and the first slot puts focus on New or Load to
 * match. StartNew and Load point GameManager.SaveSlot at this slot, and Erase rewrites its file
 * with the data marked empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SaveSlot : MonoBehaviour {

    /// <summary>
    /// Needs at least 11 images: 0 to 6 for the main bosses and 7 to 10 for bonus bosses.
    /// </summary>
    public Image[] Medals;
    public int Slot;
    public RectTransform EmptyPanel;
    public RectTransform InfoPanel;

    public Button NewButton;
    public Button LoadButton;

    private GameData gd;



    public bool SlotEmpty;

    private string StartLevel = "StoryScreen";

    public Sprite NoDeathIcon;
    public bool FirstSlot;

	void Start () {

        if (GameManager.HasSaveFile(Slot))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(GameManager.GetSaveFileName(Slot), FileMode.Open);
            try
            {
                gd = ((GameData)bf.Deserialize(file));

                SlotEmpty = gd.Empty;
            }
            catch (SerializationException)
            {
                // A save that cannot be read shows as an empty slot, as a missing one does.
                SlotEmpty = true;
            }
            finally
            {
                file.Close();
            }

        }
        else
        {

            SlotEmpty = true;
        }

        UpdateUI();

        if (FirstSlot)
        {
            if (SlotEmpty)
            {

                EventSystem.current.SetSelectedGameObject(NewButton.gameObject);
            }
            else
            {
                EventSystem.current.SetSelectedGameObject(LoadButton.gameObject);
            }

        }
        

    }
	
	void Update () {
		
	}

    public void UpdateUI()
    {
        if (SlotEmpty)
        {
            //Set UI to display empty slot
            EmptyPanel.gameObject.SetActive(true);
            InfoPanel.gameObject.SetActive(false);
        }
        else
        {
            EmptyPanel.gameObject.SetActive(false);
            InfoPanel.gameObject.SetActive(true);
            // A beaten boss shows its medal, swapped to NoDeathIcon for a no-death clear; the
            // length check lets a shorter saved array leave the remaining medals hidden.
            for (int i = 0; i < 7; i++)
            {

                Medals[i].enabled = false;

                if(gd.BossesBeaten.Length > i) {

                    if (gd.BossesBeaten[i])
                    {
                        Medals[i].enabled = true;
                    }

                    if (gd.NoDeath[i])
                    {
                        Medals[i].sprite = NoDeathIcon;
                    }
                }

                
            }

            for (int i = 0; i < 4; i++)
            {
                Medals[i+7].enabled = false;

                if (gd.BonusBossesBeaten.Length > i)
                {
                    if (gd.BonusBossesBeaten[i])
                    {
                        Medals[i+7].enabled = true;
                    }
                    
                }


            }
        }
        
    }

    public void StartNew()
    {
        GameManager.SaveSlot = Slot;

        // Creates an empty file if none exists, so the slot has a file before the story scene
        // starts.
        if (!File.Exists(GameManager.GetSaveFileName(Slot)))
        {
            FileStream file = File.Create(GameManager.GetSaveFileName(Slot));
            file.Close();
        }

        GameManager.GoToLevel(StartLevel);

    }

    public void Load()
    {
        GameManager.SaveSlot = Slot;
        GameManager.Load();
    }

    public void Erase()
    {
        // Relies on gd read in Start; the data stays in the file but is flagged Empty, so Start
        // reads the slot as empty next time.
        gd.Empty = true;

        SlotEmpty = true;

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.OpenWrite(GameManager.GetSaveFileName(Slot));
        bf.Serialize(file, gd);
        file.Close();
        UpdateUI();

    }
}
