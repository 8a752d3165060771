/*
 * Handles a board tile: it shows a coloured "TileState" overlay child for its state, reports
 * clicks to its parent, and rebuilds its visuals from its TileType. Start must find the overlay
 * before SetNewState or UpdateMaterial is used.
 */
using UnityEngine;

public class Tile : Interactable
{
    public Card c_Unit;
    public int[] c_GridPosition;
    public TileType c_TileType;

    private TileState c_PreHighlightState;
    public TileState c_CurrentState = TileState.UnAvailable;
    private Transform TileStateObject;

    private void Start()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "TileState")
            {
                // If no child is named "TileState", the field stays null and the SetActive call
                // after the loop throws.
                TileStateObject = transform.GetChild(i);
                break;
            }
        }
        TileStateObject.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// When the user clicks the mouse button while over this tile a handle TileClicked event will be sent
    /// to the parent object.
    /// </summary>
    void OnMouseUpAsButton()
    {
        // BroadcastMessage calls TileClicked on the parent and on every object under it, including
        // the other tiles, passing this tile.
        transform.parent.BroadcastMessage("TileClicked", this);
    }

    /// <summary>
    /// Changes the tile to a new state and updates its color accordingly.
    /// </summary>
    public void SetNewState(TileState state)
    {
        // Repeating the current state does nothing. This also keeps a second Highlighted from
        // overwriting the saved pre-highlight state.
        if (c_CurrentState != state)
        {
            Color newColor;
            switch (state)
            {
                case TileState.Available:
                    newColor = new Color(0, 1, 0, 1);
                    break;
                case TileState.DeHighlighted:
                    // DeHighlighted is never stored. For example, Available then Highlighted saves
                    // Available and turns blue, and DeHighlighted restores Available in green. On
                    // a tile that isn't highlighted, DeHighlighted does nothing.
                    if (c_CurrentState == TileState.Highlighted)
                    {
                        SetNewState(c_PreHighlightState);
                    }
                    return;
                case TileState.Highlighted:
                    c_PreHighlightState = c_CurrentState;
                    newColor = new Color(0, 0, 1, 1);
                    break;
                case TileState.None:
                    newColor = new Color(1, 1, 1, 0);
                    break;
                case TileState.Selected:
                    newColor = new Color(1, 1, 0, 1);
                    break;
                case TileState.UnAvailable:
                    newColor = new Color(1, 0, 0, 1);
                    break;
                default:
                    newColor = new Color(1, 0, 1, 1);
                    break;
            }
            // None hides the overlay and leaves its previous colour on the material.
            if (state == TileState.None)
            {
                TileStateObject.gameObject.SetActive(false);
            }
            else
            {
                TileStateObject.gameObject.SetActive(true);
                TileStateObject.GetComponent<Renderer>().material.color = newColor;
            }
            c_CurrentState = state;
        }
    }

    public enum TileState
    {
        Available,
        DeHighlighted,
        Highlighted,
        None,
        Selected,
        UnAvailable
    }

    public void UpdateMaterial()
    {
        Renderer currentRenderer = GetComponent<Renderer>();
        // The current colour is carried over to the new material so the swap keeps the tile's
        // tint.
        Color oldColor = currentRenderer.material.color;
        currentRenderer.material = c_TileType.c_Material;
        currentRenderer.material.color = oldColor;

        if (transform.childCount > 0)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                if (transform.GetChild(i).name != "TileState")
                {
                    // Destroy is deferred to the end of the frame, so childCount and the indices
                    // stay valid during the loop. The "TileState" overlay is kept.
                    Destroy(transform.GetChild(i).gameObject);
                }
            }
        }
        GameObject newTileObject = Instantiate(c_TileType.c_TileAsset);
        // Height is half the tile's local y scale plus 0.01, regardless of the tile's own y
        // position. A scale of 0.2 gives y 0.11.
        newTileObject.transform.position = new Vector3(transform.position.x, transform.localScale.y/2 + 0.01f, transform.position.z);
        newTileObject.transform.parent = gameObject.transform;
    }
}
