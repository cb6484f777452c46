/*
 * Moves a selection through a grid of buttons laid out row by row, building on PanelController's
 * input handling. Each direction override shifts CurSelection with wrap-around and selects that
 * button. Update copies the selected button's rect onto SelectionIcon and shows the icon only
 * while the panel is active. OnSelect clicks the button and can pass control to NextPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuNavigation : PanelController
{
    public int Rows;
    /// <summary>
    /// ButtonList must hold at least Rows * Collumns buttons, indexed row * Collumns + column.
    /// </summary>
    public int Collumns;
    public int CurSelection;
    public RectTransform SelectionIcon;
    public List<Button> ButtonList = new List<Button>();
    public bool SelectClicks = true;

    

    public override void Update () {
        

        base.Update();
        if(SelectionIcon != null)
        {
            SelectionIcon.anchoredPosition = ButtonList[CurSelection].GetComponent<RectTransform>().anchoredPosition;
            SelectionIcon.sizeDelta = ButtonList[CurSelection].GetComponent<RectTransform>().sizeDelta;
            SelectionIcon.anchorMax = ButtonList[CurSelection].GetComponent<RectTransform>().anchorMax;
            SelectionIcon.anchorMin = ButtonList[CurSelection].GetComponent<RectTransform>().anchorMin;
        }
        
        
        if (!Active)
        {
            if(SelectionIcon != null)
            {
                SelectionIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            if (SelectionIcon != null)
            {
                SelectionIcon.gameObject.SetActive(true);
            }
        }
    }

    public override void OnUp()
    {
        base.OnUp();
        // Up wraps to the bottom row of the same column: with 3 columns and 2 rows, 1 becomes -2
        // and then 4.
        CurSelection -= Collumns;

        if(CurSelection < 0)
        {
            CurSelection += Collumns * Rows;
        }

        ButtonList[CurSelection].Select();
    }

    public override void OnDown()
    {
        base.OnDown();
        CurSelection += Collumns;

        if (CurSelection >= Collumns*Rows)
        {
            CurSelection -= Collumns*Rows;
        }

        ButtonList[CurSelection].Select();
    }

    public override void OnLeft()
    {
        base.OnLeft();
        // Left and right wrap across rows, so left from 0 reaches the last button.
        CurSelection--;

        if (CurSelection < 0)
        {
            CurSelection += Collumns*Rows;
        }

        ButtonList[CurSelection].Select();
      
    }

    public override void OnRight()
    {
        base.OnRight();

        CurSelection++;

        if (CurSelection >= Collumns*Rows)
        {
            CurSelection -= Collumns*Rows;
        }

        ButtonList[CurSelection].Select();
    }

    public override void Activate()
    {
        base.Activate();
        ButtonList[CurSelection].Select();
    }

    public override void OnSelect()
    {
        Debug.Log("On Select");
        if (Manager != null)
        {
            Manager.SetPanel(this);
        }

        // Clicks only a button that is active and enabled, and only when SelectClicks is set.
        if (ButtonList[CurSelection].isActiveAndEnabled && SelectClicks)
        {
            ButtonList[CurSelection].onClick.Invoke();

            
        }


        if (NextPanel != null)
        {
            Debug.Log("Going to next panel");
            SwitchToPanel(NextPanel);
            // Recording this panel as the next one's PreviousPanel lets its Back return here.
            NextPanel.GetComponent<PanelController>().PreviousPanel = GetComponent<RectTransform>();
        }
    }

   public void SetCurrent(int index)
    {
        CurSelection = index;
        Debug.Log("Setting current " + gameObject.name);
        ButtonList[CurSelection].Select();

    }
}
