/*
 * Base class for a menu panel that reads the Unity axes and buttons named in its fields while
 * Active, and turns them into OnUp, OnDown, OnLeft, OnRight, OnSelect and OnBack calls for
 * subclasses. Held directions repeat after a delay. A panel that has just become active ignores
 * input until Select is released, so the press that opened it is not read again. PanelManager
 * decides which panel is active.
 */
using UnityEngine;

public class PanelController : MonoBehaviour
{
    public bool Active = false;
    public bool holding = false;

    /// <summary>
    /// A held direction fires at once, again after 0.5 s, then every 0.25 s; releasing it resets
    /// the timer.
    /// </summary>
    public float InitialHoldTime = 0.5f;
    public float SubsequentHoldTime = 0.25f;
    public float InputTimer = 0f;

    public string Vertical = "Vertical";
    public string Horizontal = "Horizontal";
    public string Select = "Select";
    public string Back = "Cancel";
    public PanelManager Manager;
    public RectTransform NextPanel;
    public RectTransform PreviousPanel;
    /// <summary>
    /// Set once Select is up while the panel is active, and cleared while it is inactive.
    /// </summary>
    public bool StartUsingMenu = false;

    void Start ()
    {
        if (Active)
        {
            if(Manager != null)
            {
                Manager.CurrentPanel = this;
            }
        }
    }

    public virtual void Update () {
		if(Active) {
			
            if (StartUsingMenu)
            {
                // Horizontal wins when both axes pass 0.5, so diagonals move left or right.
                if (Mathf.Abs(Input.GetAxisRaw(Horizontal)) > 0.5f)
                {
                    if (InputTimer <= 0)
                    {
                        if (Input.GetAxisRaw(Horizontal) > 0) { OnRight(); }
                        else { OnLeft(); }
                        if (holding) { InputTimer = SubsequentHoldTime; }
                        else { InputTimer = InitialHoldTime; }
                        holding = true;
                    }
                    

                }
                else if (Mathf.Abs(Input.GetAxisRaw(Vertical)) > 0.5f)
                {
                    if (InputTimer <= 0)
                    {
                        if (Input.GetAxisRaw(Vertical) > 0) { OnUp(); }
                        else { OnDown(); }
                        if (holding) { InputTimer = SubsequentHoldTime; }
                        else { InputTimer = InitialHoldTime; }
                        holding = true;
                    }

                    
                }
                else
                {
                    holding = false;
                    InputTimer = 0;
                }

                // Unscaled time keeps repeats working while a pause menu holds Time.timeScale at
                // 0.
                InputTimer -= Time.unscaledDeltaTime;

                if (Input.GetButtonDown(Select))
                {
                   
                    OnSelect();
                }
                else if (Input.GetButtonDown(Back))
                {
                    OnBack();
                }
            }
            else if(!Input.GetButton(Select) && Active)
            {
                StartUsingMenu = true;
            }
            
		}else{
            if (!Input.GetButton(Select) && Active)
            {
                StartUsingMenu = true;
            }
            else if (!Active)
            {
                StartUsingMenu = false;
            }

        }
	}

    public virtual void OnUp()
    {
        Debug.Log("UP");
    }

    public virtual void OnDown()
    {
        Debug.Log("DOWN");
    }

    public virtual void OnLeft()
    {
        Debug.Log("LEFT");
    }

    public virtual void OnRight()
    {
        Debug.Log("RIGHT");
    }

    /// <summary>
    /// Needs Manager set and a PanelController on the target panel.
    /// </summary>
    public void SwitchToPanel(Transform panel)
    {
        Debug.Log("Switching Panel  " + panel.gameObject.name);
        Manager.SetPanel(panel.GetComponent<PanelController>());
    }

    public virtual void OnSelect()
    {

    }

    public virtual void Activate()
    {
        Active = true;
    }

    public virtual void OnBack()
    {
        if(PreviousPanel != null)
        {
            Debug.Log("going back " + gameObject.name);
            Manager.SetPanel(PreviousPanel.GetComponent<PanelController>());
        }
    }
}
