/*
 * Runs a paged guide panel: SetUpGuide caches eleven page objects by name, leaves only page 1
 * visible and moves the panel onto the Canvas at screen center. Guide_Content and Items_Show are
 * button handlers that read the clicked UI object's name to pick a page or an item.
 * ItemsDescription_ShowPage opens the item page directly from an item key. ShowItem_Description
 * fills the shared name, description and image widgets for one item. CloseGuide either leaves for
 * the main menu or hands control back to the pause menu, depending on the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Guide_Scr : MonoBehaviour
{
    /// <summary>
    /// Array length; slot 0 stays null so page i sits at index i and the loops start at 1.
    /// </summary>
    private int maxPages;
    private GameObject[] pages;

    void Awake()
    {
        SetUpGuide();
    }

    public void SetUpGuide()
    {
        maxPages = 12;
        pages = new GameObject[maxPages];

        pages[0] = null;
        // All lookups run before any page is hidden, since GameObject.Find skips inactive objects;
        // afterwards the pages are reached only through this array.
        pages[1] = GameObject.Find("Guide_1");
        pages[2] = GameObject.Find("Guide_2");
        pages[3] = GameObject.Find("Guide_3");
        pages[4] = GameObject.Find("Guide_4");
        pages[5] = GameObject.Find("Guide_5");
        pages[6] = GameObject.Find("Guide_6");
        pages[7] = GameObject.Find("Guide_7");
        pages[8] = GameObject.Find("Guide_8");
        pages[9] = GameObject.Find("Guide_9");
        pages[10] = GameObject.Find("Guide_10");
        pages[11] = GameObject.Find("Guide_11");

        pages[2].SetActive(false);
        pages[3].SetActive(false);
        pages[4].SetActive(false);
        pages[5].SetActive(false);
        pages[6].SetActive(false);
        pages[7].SetActive(false);
        pages[8].SetActive(false);
        pages[9].SetActive(false);
        pages[10].SetActive(false);
        pages[11].SetActive(false);
        // With worldPositionStays false, the local layout stays as authored under the new parent;
        // SetAsLastSibling draws the panel above its siblings.
        transform.SetParent(GameObject.Find("Canvas").transform, false);
        transform.SetAsLastSibling();
        transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;

    }

    //BUTTON ONCLICK
    public void Guide_Content()
    {
        // Name of the button just clicked; each page button must be named Guide_Btn_ followed by
        // its page number.
        string c_btn = EventSystem.current.currentSelectedGameObject.name;

        if (EventSystem.current.IsActive() && c_btn != string.Empty)
        {
            // Uses exact string equality, so Guide_Btn_1 does not also match page 10 or 11.
            // Example: clicking Guide_Btn_4 shows page 4 and hides the other ten, while a name
            // matching no page hides all eleven.
            for(int i = 1; i < maxPages; i++)
            {
                if(c_btn == "Guide_Btn_" + i.ToString())
                {
                    pages[i].SetActive(true);
                }
                else
                {
                    pages[i].SetActive(false);
                }
            }
            // Moves the selection highlight onto the clicked button.
            GameObject.Find("GuideSelect").transform.position = GameObject.Find(c_btn).transform.position;
        }
    }

    public void ItemsDescription_ShowPage(string _it)
    {
        pages[1].SetActive(false);
        pages[2].SetActive(false);
        pages[3].SetActive(false);
        pages[4].SetActive(false);
        pages[5].SetActive(false);
        // Forces page 6 on and every other page off, the same state a click on Guide_Btn_6 gives,
        // and marks that button as selected.
        pages[6].SetActive(true);
        pages[7].SetActive(false);
        pages[8].SetActive(false);
        pages[9].SetActive(false);
        pages[10].SetActive(false);
        pages[11].SetActive(false);

        GameObject.Find("GuideSelect").transform.position = GameObject.Find("Guide_Btn_6").transform.position;

        // Maps an item key to its description button name, e.g. MineBtn to ItDesc_Mine_Btn; an
        // unknown key leaves the page open with the previous description.
        switch (_it)
        {
   
            case "MineBtn":
                ShowItem_Description("ItDesc_Mine_Btn");
                break;
            case "StickyMineBtn":
                ShowItem_Description("ItDesc_StickyMine_Btn");
                break;
            case "TripWireBtn":
                ShowItem_Description("ItDesc_TripWire_Btn");
                break;
            case "BladeMineBtn":
                ShowItem_Description("ItDesc_BladeMine_Btn");
                break;
            case "GasBtn":
                ShowItem_Description("ItDesc_Gas_Btn");
                break;
            case "AutoGunBtn":
                ShowItem_Description("ItDesc_AutoGun_Btn");
                break;
            case "MiniWallBtn":
                ShowItem_Description("ItDesc_MiniWall_Btn");
                break;
            case "DynamiteBtn":
                ShowItem_Description("ItDesc_Dynamite_Btn");
                break;
            case "RoadBlockBtn":
                ShowItem_Description("ItDesc_RoadBlock_Btn");
                break;
            case "SpikeFloorBtn":
                ShowItem_Description("ItDesc_SpikeFloor_Btn");
                break;
            case "TurretBtn":
                ShowItem_Description("ItDesc_Turret_Btn");
                break;
            case "BlasterBtn":
                ShowItem_Description("ItDesc_Blaster_Btn");
                break;
            case "BaitBtn":
                ShowItem_Description("ItDesc_Bait_Btn");
                break;
            case "LazerWallBtn":
                ShowItem_Description("ItDesc_LazerWall_Btn");
                break;
        }
    }

    public void Items_Show()
    {
        // The clicked button's own name is the item key, so description buttons must use the
        // ItDesc_..._Btn names checked in ShowItem_Description.
        string _itm = EventSystem.current.currentSelectedGameObject.name;

        if (EventSystem.current.IsActive() && _itm != string.Empty)
        {
            ShowItem_Description(_itm);
        }
    }

    private void ShowItem_Description(string _itm)
    {
        Text _itmName = GameObject.Find("ItemName_txt").GetComponent<Text>();
        Text _itmDesc = GameObject.Find("ItemDesc_txt").GetComponent<Text>();
        Image _itmImg = GameObject.Find("Item_Image").GetComponent<Image>();
        // The image is copied from the named button's own Image, so that object must be active and
        // carry an Image. This runs even when no text branch below matches.
        _itmImg.sprite = GameObject.Find(_itm).GetComponent<Image>().sprite;

        // A name with no branch updates only the image and leaves the previous name and
        // description text.
        if (_itm == "ItDesc_Mine_Btn")
        {
            _itmName.text = "MINE";
            _itmDesc.text = "*Small deadly explosion on enemy collision.";
        }
        else if (_itm == "ItDesc_MiniWall_Btn")
        {
            _itmName.text = "MINI WALL";
            _itmDesc.text = "*Prevents enemy from moving forward.\n*Enemy will try and destroy it.\n*Destroyed by 5 enemy attacks.";
        }
        else if (_itm == "ItDesc_RoadBlock_Btn")
        {
            _itmName.text = "ROAD BLOCK";
            _itmDesc.text = "*Short road block thats prevents the\nenemy from moving forward and\nallows you to fire from above it.\n*Destroyed by 3 enemy attacks.";
        }
        else if (_itm == "ItDesc_Dynamite_Btn")
        {
            _itmName.text = "DYNAMITE";
            _itmDesc.text = "*Be in control and explode the dynamites\n one by one using your detonator.";
        }
        else if (_itm == "ItDesc_Gas_Btn")
        {
            _itmName.text = "GAS";
            _itmDesc.text = "*Shoot it with bullets to explode it.";
        }
        else if (_itm == "ItDesc_LazerWall_Btn")
        {
            _itmName.text = "LAZER WALL";
            _itmDesc.text = "Slices colliding enemies.";
        }
        else if (_itm == "ItDesc_Blaster_Btn")
        {
            _itmName.text = "BLASTER";
            _itmDesc.text = "*3 Big Blasts on its Target Area.\n*Auto destructs when it has no Ammo.\n*A single enemy attack can destroy the Blaster.";
        }
        else if (_itm == "ItDesc_Turret_Btn")
        {
            _itmName.text = "TURRET";
            _itmDesc.text = "*10 Shots on lazer tracked enemy.\n*A single enemy attack can destroy the Turret.";
        }
        else if (_itm == "ItDesc_TripWire_Btn")
        {
            _itmName.text = "TRIP WIRE";
            _itmDesc.text = "*Wide explosion on enemy.";
        }
        else if (_itm == "ItDesc_StickyMine_Btn")
        {
            _itmName.text = "STICKY MINE";
            _itmDesc.text = "*Sticks on enemy then explodes after a second.";
        }
        else if(_itm == "ItDesc_Bait_Btn")
        {
            _itmName.text = "BAIT";
            _itmDesc.text = "*Lures hungry enemies towards it.\n*Tip: Place mines around the bait so enemies\n will explode while trying to get the bait.";
        }
        else if (_itm == "ItDesc_AutoGun_Btn")
        {
            _itmName.text = "AUTO GUN";
            _itmDesc.text = "*3 Deadly Shots by Lazer Trigger.\n*Auto destructs when it has no Ammo.\n*A single enemy attack can destroy the Auto Gun.";
        }
        else if (_itm == "ItDesc_SpikeFloor_Btn")
        {
            _itmName.text = "SPIKE FLOOR";
            _itmDesc.text = "*3 Spikes to weaken enemy.\n*Auto destructs when it has no Spikes.";
        }
        else if (_itm == "ItDesc_BladeMine_Btn")
        {
            _itmName.text = "BLADE MINE";
            _itmDesc.text = "*Shoots 8 deadly blades that\nkills any enemy it touches.";
        }
    }
    //BUTTON ONCLICK
    public void CloseGuide()
    {
        if(SceneManager.GetActiveScene().name == "1_GuideSetUp")
        {
            // The loading frame is added before LoadScene; the scene switch happens on a later
            // frame, so the frame is drawn over the Canvas in the meantime.
            GameObject Loading_Frame = Instantiate(Resources.Load("1_CanvasResource/Loading_frame")) as GameObject;
            Loading_Frame.transform.SetParent(GameObject.Find("Canvas").transform, false);
            Loading_Frame.transform.SetAsLastSibling();
            Loading_Frame.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;

            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            // Outside the guide scene, this needs a CamMenu object with CamMenu_Scr in the scene,
            // and PauseGame there decides what closing does.
            GameObject.Find("CamMenu").GetComponent<CamMenu_Scr>().PauseGame();
        }
    }
}
