/*
 * Drives one part tile in the sheet layout editor: selecting it, highlighting it on hover, and
 * dragging it between the unplaced parts list and free areas (snips) on a sheet. On drag start
 * from a sheet, the area the part held becomes a new free snip in the order, merged with
 * neighbours by OptimizeSnips. On drop the tile either places into the snip under the pointer via
 * EditorWindowScript.PlacePartToSnip, returns to the list with its placement cleared, or goes back
 * into the snip it left. The selected tile is shared through EditorWindowScript.SelectedPartView
 * and compared by GameObject name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class PartEditScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{

    [SerializeField]
    private Text LText;
    [SerializeField]
    private Text WText;

    /// <summary>
    /// Editor objects found by name in Start; PartsScroll and EditWindow are the drop and
    /// drag-start regions tested against the pointer.
    /// </summary>
    GameObject SheetContainer;
    GameObject PartContainer;
    GameObject EditWindow;
    GameObject PartsScroll;

    /// <summary>
    /// The order part this tile shows, set by SetPart from o.Parts[id].
    /// </summary>
    Part part;

    /// <summary>
    /// Co indexes o.Parts[Id].Coords for the copy this tile shows; -1 means none, and dragging from
    /// a sheet is then refused.
    /// </summary>
    public int Co = -1;
    public int Id = -1;

    /// <summary>
    /// Index in o.NSnips of the free snip made when the tile was lifted from a sheet; OnEndDrag
    /// uses it to put the part back and then resets it to -1.
    /// </summary>
    int LastSnip = -1;   // последний сниппет куда дропалась деталь

    Order o;
    /// <summary>
    /// Pointer position minus the tile position at drag start, so the tile keeps its grab point
    /// while moving.
    /// </summary>
    private Vector3 offset;   // отступ

    private Vector3 PCPos = Vector3.zero;   // положение контейнера
    /// <summary>
    /// Position and parent at drag start, used to put the tile back when it is not placed.
    /// </summary>
    private Vector3 OldPos = Vector3.zero;  // начальное положение
    public Vector3 EndPos = Vector3.zero;   // конечное положение
    private Transform OldParent;            // начальный контейнер
    private EditorWindowScript EWS;

    public Color color = Color.white;

    public bool Selected = false;
    /// <summary>
    /// True when the drag started in the parts list; OnBeginDrag sets it from the pointer position.
    /// </summary>
    private bool FromContainer = false;
    public bool IS_TURN = false;

    GlobalParameters GP;

void Start()
    {
        GP = GameObject.Find("GI").GetComponent<GlobalParameters>();
        o = GP.order;
        SheetContainer = GameObject.Find("EditSheetsContainer");
        PartContainer = GameObject.Find("EditPartsContainer");
        EditWindow = GameObject.Find("EditorWindow");
        PartsScroll = GameObject.Find("EditPartsScroll");
    }

    /// <summary>
    /// Reads the order itself, so it works even when called before Start has set o.
    /// </summary>
    public void SetPart(int id, int co, bool From)
    {
        o = GameObject.Find("GI").GetComponent<GlobalParameters>().order;
        part = o.Parts[id];
        Id = id;
        Co = co;
        color = part.color;
        // Tiles show the part colour only when colouring is on; otherwise they are white.
        if (o.parameters.ColorON)
        {
            gameObject.GetComponent<Image>().color = part.color;
        }
        else
        {
            gameObject.GetComponent<Image>().color = Color.white;
        }        
        FromContainer = From;
    }  // SetPart

    /// <summary>
    /// Toggles this tile's selection. Selecting it first restores the colour of any other selected
    /// tile and clears its flag, so at most one tile shows green.
    /// </summary>
    public void OnPointerClick(PointerEventData data)
    {
        if (!Selected)  // выбираем деталь
        {
            GameObject SelDet = EditWindow.GetComponent<EditorWindowScript>().SelectedPartView;
            if (SelDet != null)
            {
                if (!SelDet.name.Equals(gameObject.name))
                {
                    if (o.parameters.ColorON)
                    {
                        SelDet.GetComponent<Image>().color = SelDet.GetComponent<PartEditScript>().color;
                    }
                    else
                    {
                        SelDet.GetComponent<Image>().color = Color.white;
                    }                    
                    SelDet.GetComponent<PartEditScript>().Selected = false;
                }
            }
            EditWindow.GetComponent<EditorWindowScript>().SelectedPartView = gameObject;
            gameObject.GetComponent<Image>().color = Color.green;
            gameObject.GetComponent<PartEditScript>().Selected = true;
        }
        else // отменяем выбор
        {
            EditWindow.GetComponent<EditorWindowScript>().SelectedPartView = null;
            if (o.parameters.ColorON)
            {
                gameObject.GetComponent<Image>().color = gameObject.GetComponent<PartEditScript>().color;
            }
            else
            {
                gameObject.GetComponent<Image>().color = Color.white;
            }            
            gameObject.GetComponent<PartEditScript>().Selected = false;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)  // подсвечиваем
    {
        GameObject SelDet = EditWindow.GetComponent<EditorWindowScript>().SelectedPartView;
        // Hover shows light green on every tile but the selected one, which keeps its selected
        // green.
        if (SelDet == null || !SelDet.name.Equals(gameObject.name))
        {
            gameObject.GetComponent<Image>().color = new Color(0.2f, 0.9f, 0.2f);
        }
    }

    /// <summary>
    /// Restores the normal colour on exit, again skipping the selected tile.
    /// </summary>
    public void OnPointerExit(PointerEventData data)  // снимаем подствеку
    {
        GameObject SelDet = EditWindow.GetComponent<EditorWindowScript>().SelectedPartView;
        if (SelDet == null || !SelDet.name.Equals(gameObject.name))
        {
            if (o.parameters.ColorON)
            {
                gameObject.GetComponent<Image>().color = part.color;
            }
            else
            {
                gameObject.GetComponent<Image>().color = Color.white;
            }
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Merges snip Is with one other snip on the same sheet when they touch along a full edge,
    /// counting one blade cut between them, and returns the index the merged snip is then read
    /// from.
    /// </summary>
    private int OptimizeSnips(int Is)
    {
        for (int i = o.NSnips.Count - 1; i >= 0; i--)
        {
            // Both snips must share list and nlist.
            if (o.NSnips[Is].list == o.NSnips[i].list && o.NSnips[Is].nlist == o.NSnips[i].nlist && Is != i)
            {
                // Snip i lies just after snip Is in Y with the same length: e.g. Is at Y=100,
                // Width 200, blade 4 meets i at Y=304, Width 150, giving Width 200+4+150=354.
                if (o.NSnips[Is].X == o.NSnips[i].X && (o.NSnips[Is].Y + o.NSnips[Is].Width_mm + o.parameters.Blade) == o.NSnips[i].Y && o.NSnips[Is].Length_mm == o.NSnips[i].Length_mm) 
                {
                    o.NSnips[Is].Width_mm = o.NSnips[Is].Width_mm + o.parameters.Blade + o.NSnips[i].Width_mm;
                    o.NSnips.RemoveAt(i);
                    // After a merge, Is is decremented and i is set to Count, so the scan restarts
                    // from the end and the grown snip can absorb further neighbours.
                    Is--;
                    i = o.NSnips.Count;                    
                }
                else if (o.NSnips[Is].X == o.NSnips[i].X && (o.NSnips[Is].Y - o.NSnips[i].Width_mm - o.parameters.Blade) == o.NSnips[i].Y && o.NSnips[Is].Length_mm == o.NSnips[i].Length_mm)
                {
                    o.NSnips[Is].X = o.NSnips[i].X;
                    o.NSnips[Is].Y = o.NSnips[i].Y;
                    o.NSnips[Is].Width_mm = o.NSnips[Is].Width_mm + o.parameters.Blade + o.NSnips[i].Width_mm;
                    o.NSnips.RemoveAt(i);
                    Is--;
                    i = o.NSnips.Count;
                }
                else if (o.NSnips[Is].Y == o.NSnips[i].Y && (o.NSnips[Is].X + o.NSnips[Is].Length_mm + o.parameters.Blade) == o.NSnips[i].X && o.NSnips[Is].Width_mm == o.NSnips[i].Width_mm)
                {
                    o.NSnips[Is].X = o.NSnips[Is].X;
                    o.NSnips[Is].Y = o.NSnips[Is].Y;
                    o.NSnips[Is].Length_mm = o.NSnips[Is].Length_mm + o.parameters.Blade + o.NSnips[i].Length_mm;                    
                    o.NSnips.RemoveAt(i);
                    Is--;
                    i = o.NSnips.Count;
                }
                else if (o.NSnips[Is].Y == o.NSnips[i].Y && (o.NSnips[Is].X - o.NSnips[i].Length_mm - o.parameters.Blade) == o.NSnips[i].X && o.NSnips[Is].Width_mm == o.NSnips[i].Width_mm)
                {
                    o.NSnips[Is].X = o.NSnips[i].X;
                    o.NSnips[Is].Length_mm = o.NSnips[Is].Length_mm + o.parameters.Blade + o.NSnips[i].Length_mm;
                    o.NSnips.RemoveAt(i);
                    Is--;
                    i = o.NSnips.Count;
                }
            }
        }
        return Is;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        bool Not_correct_Part = false;
        // Clears the status line so an earlier drag error does not linger.
        GameObject.Find("StatusString").GetComponent<Text>().text = string.Empty;

        OldPos = GetComponent<RectTransform>().position;
        PCPos = PartContainer.GetComponent<RectTransform>().position;
        OldParent = transform.parent;

        // The drag's origin is judged from the pointer: the parts list wins over the editor window
        // when both contain the point.
        if (RectTransformUtility.RectangleContainsScreenPoint(PartsScroll.GetComponent<RectTransform>(), data.position))
        {
            FromContainer = true;
            Debug.Log(" OnBeginDrag in Container LAND");
        }
        else if(RectTransformUtility.RectangleContainsScreenPoint(EditWindow.GetComponent<RectTransform>(), data.position)) // с листа
        {
            Debug.Log(" OnBeginDrag in Sheet Co = " + Co);
            if (Co == -1)
            {
                Not_correct_Part = true;
                GameObject.Find("StatusString").GetComponent<Text>().text = "error on move";
            }
            else
            {
                FromContainer = false;
                Debug.Log(" OnBeginDrag onlist begindrag Part ID = " + Id + " Co = " + Co);
                // A turned part fills its area with width and length swapped, so the freed snip is
                // created with the dimensions swapped to match.
                if (o.Parts[Id].Coords[Co].isTurn)
                {
                    LastSnip = MyUtils.CreateNew_NSnip(o, o.Parts[Id].Coords[Co].list, o.Parts[Id].Coords[Co].nlist, o.Parts[Id].Coords[Co].X, o.Parts[Id].Coords[Co].Y, o.Parts[Id].Width_mm, o.Parts[Id].Length_mm); 
                }
                else
                {
                    LastSnip = MyUtils.CreateNew_NSnip(o, o.Parts[Id].Coords[Co].list, o.Parts[Id].Coords[Co].nlist, o.Parts[Id].Coords[Co].X, o.Parts[Id].Coords[Co].Y, o.Parts[Id].Length_mm, o.Parts[Id].Width_mm);
                }
                // Merging keeps free space in larger pieces, so the part can later drop into an
                // area that spans the freed one.
                LastSnip = OptimizeSnips(LastSnip);
                EditWindow.GetComponent<EditorWindowScript>().DrawActiveSnips();               
            }
        
        }
        // On a refused drag the tile is neither reparented nor given a new offset.
        if(!Not_correct_Part)
        {
            offset = new Vector3(data.position.x - OldPos.x, data.position.y - OldPos.y, OldPos.z);
            // Reparenting under the editor window lets the tile move over the sheet and list
            // areas.
            transform.SetParent(GameObject.Find("EditorWindow").transform, false);
        }
    }

    /// <summary>
    /// Decides where a dropped tile ends up from its drag origin and the drop point.
    /// </summary>
    public void OnEndDrag(PointerEventData data)
    {
        Debug.Log("onEndDrag Start");
        EndPos = data.position;
        bool NewPlase = false;
        if(FromContainer)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(PartsScroll.GetComponent<RectTransform>(), EndPos))
            {
                Debug.Log("из контейнера в контейнер");
                // List to list: the tile goes back where it was and the order is unchanged.
                transform.SetParent(OldParent, false);                            // возвращаем назад
                transform.position = OldPos;
            }
            else
            {
                 NewPlase = false;
                Debug.Log("из контейнера на лист + newPlase = " + NewPlase);

                // The tile is put back first; a successful placement is shown by the redraw of the
                // unplaced parts and sheet, not by this tile.
                transform.SetParent(OldParent, false);      // возвращаем назад
                transform.position = OldPos;

                // Drawn snips are named "snip1" up to "snipN" with N = DrawedSnips; the first
                // containing the drop point is used and setting i ends the loop.
                for (int i = 1; i <= EditWindow.GetComponent<EditorWindowScript>().DrawedSnips; i++)
                {
                    GameObject DrawSnip = GameObject.Find("snip" + (i));
                    if (RectTransformUtility.RectangleContainsScreenPoint(DrawSnip.GetComponent<RectTransform>(), EndPos))
                    {
                        NewPlase = EditWindow.GetComponent<EditorWindowScript>().PlacePartToSnip(Id, Co, DrawSnip.GetComponent<SnipEditScript>().IS);
                        EditWindow.GetComponent<EditorWindowScript>().Draw_NotPlasedParts();
                        Debug.Log("222");
                        i = EditWindow.GetComponent<EditorWindowScript>().DrawedSnips;
                    }
                }
                Debug.Log(" new plase " + NewPlase);
            }
        }
        else     // деталь из листа
        {
            // Sheet to list: this copy's placement is cleared to the -1 and false "not placed"
            // values, and the tile is destroyed once the views are redrawn.
            if (RectTransformUtility.RectangleContainsScreenPoint(PartsScroll.GetComponent<RectTransform>(), EndPos))  // отправляем деталь в контейнер
            {
                Debug.Log("с листа в контейнер");
                o.Parts[Id].Coords[Co].onList = false;
                o.Parts[Id].Coords[Co].X = -1;
                o.Parts[Id].Coords[Co].Y = -1;

                // Keeps the turn in editTurn before isTurn is reset, so the part's orientation is
                // not lost while unplaced.
                if (o.Parts[Id].Coords[Co].isTurn)  // если положена повернутой - запоминаем в Edit-поворот
                {
                    o.Parts[Id].editTurn = true;
                }
                else
                {
                    o.Parts[Id].editTurn = false;
                }
                o.Parts[Id].Coords[Co].isTurn = false;

                o.Parts[Id].Coords[Co].list = -1;
                o.Parts[Id].Coords[Co].nlist = -1;
                o.Parts[Id].Coords[Co].Cutted = false;
                // One fewer copy of the part is placed.
                o.Parts[Id].nPlased--;
                EditWindow.GetComponent<EditorWindowScript>().Draw_NotPlasedParts();
                EditWindow.GetComponent<EditorWindowScript>().DrawActiveSheet(EditWindow.GetComponent<EditorWindowScript>().ActiveSheet);
                DestroyImmediate(gameObject);
            }
            else    // переносим в другое место листа
            {
                Debug.Log("с листа на лист");
                transform.SetParent(OldParent, false);      // возвращаем назад
                GameObject DrawSnip;

                for (int i = 1; i <= EditWindow.GetComponent<EditorWindowScript>().DrawedSnips; i++)
                {
                    DrawSnip = GameObject.Find("snip" + (i));
                    if (RectTransformUtility.RectangleContainsScreenPoint(DrawSnip.GetComponent<RectTransform>(), EndPos))
                    {
                        NewPlase = EditWindow.GetComponent<EditorWindowScript>().PlacePartToSnip(Id, Co, DrawSnip.GetComponent<SnipEditScript>().IS);
                        i = EditWindow.GetComponent<EditorWindowScript>().DrawedSnips;
                    }
                }

                // If no snip under the pointer took the part, it goes back into the snip freed at
                // drag start, which OptimizeSnips may have merged with neighbours.
                if (!NewPlase) // если не удалось пложить на новое место
                {
                    EditWindow.GetComponent<EditorWindowScript>().PlacePartToSnip(Id, Co, LastSnip);
                }
                Debug.Log(" new plase " + NewPlase);            
            }
        }
        LastSnip = -1;
    }

    public void OnDrag(PointerEventData data)
    {
        // Follows the pointer, minus the grab offset, on the screen plane and keeps the tile's
        // current depth.
        transform.position = new Vector3(data.position.x - offset.x, data.position.y - offset.y, transform.position.z);
    }
}
