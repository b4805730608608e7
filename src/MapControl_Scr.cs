/*
 * Prepares a map scene: it hides the renderers of ATrigg-tagged objects and gives each Item-tagged
 * object a loot type, stored as the object's name. On the first visit to a map cell it rolls
 * random types and saves them in PlayerPrefs under keys prefixed by the cell's Current_H and
 * Current_V values. Later visits read those names back and strip items marked Taken. Manager_Scr
 * on LevelManager must exist, since every method here uses it to clear its temporary arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapControl_Scr : MonoBehaviour
{
    private Manager_Scr manager_Scr;

    // Use this for initialization
    void Start ()
    {
        // Fetched before SetUpMap and SetUp_UnknownItems, which both depend on it.
        manager_Scr = GameObject.Find("LevelManager").GetComponent<Manager_Scr>();
        SetUpMap();
        SetUp_UnknownItems();
    }

    public void SetUpMap()
    {
        if (GameObject.FindGameObjectsWithTag("ATrigg") != null)
        {
            GameObject[] _atrigg = GameObject.FindGameObjectsWithTag("ATrigg");
            foreach(GameObject _at in _atrigg)
            {
                _at.GetComponent<Renderer>().enabled = false;
            }
            manager_Scr.Array_CleanUp(_atrigg);
        }
    }

    private void SetUp_UnknownItems()
    {
        // Key prefix for the current cell. Example: H 2 and V 3 give the flag key 2,3ItemsCreated
        // and the item keys 2,3IT0, 2,3IT1 and so on.
        string _H = PlayerPrefs.GetInt("Current_H").ToString();
        string _V = PlayerPrefs.GetInt("Current_V").ToString();

        if (!PlayerPrefs.HasKey(_H + "," + _V + "ItemsCreated"))  //if set up current map items get new items
        {
            GameObject[] _items = GameObject.FindGameObjectsWithTag("Item");

            foreach (GameObject _item in _items)
            {
                //create random item per collectible item
                int _randItem = Random.Range(1, 22);
                string _itType = string.Empty;

                switch (_randItem)
                {
                    case 1:
                        _itType = "Health";
                        break;
                    case 2:
                        _itType = "Health";
                        break;
                    case 3:
                        _itType = "Health";
                        break;
                    case 4:
                        _itType = "Mine";
                        break;
                    case 5:
                        _itType = "Mine";
                        break;
                    case 6:
                        _itType = "Grenade";
                        break;
                    case 7:
                        _itType = "Grenade";
                        break;
                    case 8:
                        _itType = "Grenade";
                        break;
                    case 9:
                        _itType = "Ammo";
                        break;
                    case 10:
                        _itType = "Ammo";
                        break;
                    case 11:
                        _itType = "Ammo";
                        break;
                    case 12:
                        _itType = "Ammo";
                        break;
                    case 13:
                        _itType = "Ammo";
                        break;
                    case 14:
                        _itType = "Nothing";
                        break;
                    case 15:
                        _itType = "Nothing";
                        break;
                    case 16:
                        _itType = "Nothing";
                        break;
                    case 17:
                        _itType = "Nothing";
                        break;
                    case 18:
                        _itType = "Nothing";
                        break;
                    case 19:
                        _itType = "Nothing";
                        break;
                    case 20:
                        _itType = "Nothing";
                        break;
                    case 21:
                        _itType = "Nothing";
                        break;
                    case 22:
                        _itType = "Nothing";
                        break;
                    case 23:
                        _itType = "Nothing";
                        break;
                }
                // The name is the only place the rolled type is kept; SaveItems reads it back from
                // there.
                _item.name = _itType;
            }

            manager_Scr.Array_CleanUp(_items);
            // Items are saved before the flag is set, so the flag exists only once the names are
            // stored.
            SaveItems();
            PlayerPrefs.SetString(_H + "," + _V + "ItemsCreated", string.Empty);
        }
        else
        {
            LoadItems();
        }
    }

    public void SaveItems()
    {
        string _H = PlayerPrefs.GetInt("Current_H").ToString();
        string _V = PlayerPrefs.GetInt("Current_V").ToString();
        // With no Item-tagged object, nothing is written and the cell's slots keep their earlier
        // values.
        if (GameObject.FindWithTag("Item") != null)
        {
            GameObject[] _items = GameObject.FindGameObjectsWithTag("Item");
            for (int i = 0, colLen = _items.Length; i < colLen; i++)
            {
                // Slot i stores the name of the i-th object found, and LoadItems reads slot i back
                // into the i-th object, so both rely on FindGameObjectsWithTag returning items in
                // the same order.
                PlayerPrefs.SetString(_H + "," + _V + "IT" + i.ToString(), _items[i].name);
            }

            manager_Scr.Array_CleanUp(_items);
        }
    }

    public void LoadItems()
    {
        string _H = PlayerPrefs.GetInt("Current_H").ToString();
        string _V = PlayerPrefs.GetInt("Current_V").ToString();
        if (GameObject.FindWithTag("Item") != null)
        {
            GameObject[] _items = GameObject.FindGameObjectsWithTag("Item");
            for (int i = 0, colLen = _items.Length; i < colLen; i++)
            {
                string _getItem = PlayerPrefs.GetString(_H + "," + _V + "IT" + i.ToString());
                _items[i].name = _getItem;

                // A Taken item loses its collider and its first two children, so it needs at least
                // two children.
                if (_getItem == "Taken")
                {
                    _items[i].GetComponent<BoxCollider>().enabled = false;
                    Destroy(_items[i].transform.GetChild(0).gameObject);
                    Destroy(_items[i].transform.GetChild(1).gameObject);
                }
            }

            manager_Scr.Array_CleanUp(_items);
            // Runs only when at least one Item exists, after every name has been restored.
            GameObject.Find("LevelManager").GetComponent<PlayerManager>().Status_Show("Show_Loots");
        }
    }
}
