/*
 * Handles shop input each frame. While the mouse isn't blocked, Cancel leaves for the main menu
 * and the first button under the cursor is highlighted and may be clicked. When no button is hit,
 * every upgrade under the cursor gets its hover, and with none the description and price are
 * hidden. Fire1 presses are also reported to the tutorial as plain clicks.
 */
using UnityEngine;

public class s_Input_Shop : MonoBehaviour
{
    public static s_Input_Shop instance;


    public s_Input_Shop(){
    }

    void Start()
    {
        instance = this;
    }

    void Update()
    {
        UpdateInput();
    }



    void UpdateInput()
    {
        if (s_Common.CheckMouseBlock(TCheckMouseBlock.All))
        {
            if (Input.GetButtonDown("Cancel"))
            {
                s_Shop.instance.ExitToMainMenu();
                return;
            }

            bool noButtonHit = true;

            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction RaycastAll returns every 2D collider at the cursor point.
            RaycastHit2D[] hitsAll = Physics2D.RaycastAll(mousePos, Vector2.zero);
            foreach (RaycastHit2D hit in hitsAll)
            {
                Transform objHit = hit.transform;
                if (objHit != null)
                {
                    if (objHit.CompareTag("Button"))
                    {
                        noButtonHit = false;
                        s_Button button = objHit.GetComponent<s_Button>();
                        button.LightUp();
                        button.OnOver();

                        if (Input.GetButtonDown("Fire1"))
                        {
                            // A click goes through only when the tutorial accepts it for this
                            // button, or when the button ignores the tutorial.
                            if (s_Tutorial.CheckForTutorialAction(TTutorialAction.ButtonClick, button) || button.ignoreTutorial)
                            {
                                button.OnClick();
                            }
                        }
                        // Only the first button hit is handled each frame.
                        break;
                    }
                }
            }

            if (noButtonHit)
            {
                bool isUpgradeExist = false;
                foreach (RaycastHit2D hit in hitsAll)
                {
                    Transform objHit = hit.transform;
                    if (objHit != null)
                    {
                        if (objHit.CompareTag("Upgrade"))
                        {
                            s_Shop_Upgrade upg = objHit.GetComponent<s_Shop_Upgrade>();
                            if (upg != null)
                            {
                                upg.OnOver();
                                isUpgradeExist = true;
                            }
                        }
                    }
                }

                if (!isUpgradeExist)
                {
                    s_Shop.instance.SetDesriptionIndex(-1, TDescriptionKind.Icon);
                    s_Shop.instance.priceTxt.gameObject.SetActive(false);
                }
            }
        }

        // Runs even when the block check fails, so the tutorial sees every click except on a frame
        // that left through Cancel.
        if (Input.GetButtonDown("Fire1"))
        {
            s_Tutorial.CheckForTutorialAction(TTutorialAction.Click);
        }

    }
                

}
