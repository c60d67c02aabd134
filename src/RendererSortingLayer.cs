/*
 * Applies the chosen sorting layer name and order to this object's Renderer at Start, and again
 * whenever UpdateSorting is called.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class RendererSortingLayer : MonoBehaviour 
{
    public string sortingLayerName = "Default";
    public int sortingOrder = 0;

	// Use this for initialization
	void Start () 
    {
        UpdateSorting();
	}

    public void UpdateSorting()
    {
        GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<Renderer>().sortingOrder = sortingOrder;
    }
}
