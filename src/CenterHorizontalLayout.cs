/*
 * Lays out the active objects in targetObjects on a grid of rows centred on the local origin plus
 * offset, objectWidth apart horizontally and objectHeight apart vertically. Each row holds up to
 * maxObjectsOnRow objects, and each row, including a shorter last row, is centred on its own.
 * UpdateLayout rebuilds the active list and then positions the objects in array order, top row
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CenterHorizontalLayout : MonoBehaviour {

    public Transform[] targetObjects;
    /// <summary>
    /// Rebuilt on every UpdateLayout, so objects activated or deactivated since the last call are
    /// picked up only by calling it again.
    /// </summary>
    List<Transform> activeTargetObjects = new List<Transform>();

    public float objectWidth = 1f;
    public float objectHeight = 1f;

    /// <summary>
    /// 0 or less means no limit: every object goes on a single row.
    /// </summary>
    public int maxObjectsOnRow = 0;

    public Vector3 offset = Vector3.zero;

	void Start () 
    {
        UpdateLayout();
	}

    public void UpdateLayout()
    {
        UpdateActiveTargetObjects();

        int totalNumberOfObjects = activeTargetObjects.Count;
        int numberOfObjec = totalNumberOfObjects;

        int numberOfRows = 1;
        if (maxObjectsOnRow > 0)
        {
            // For example, 7 objects with at most 3 per row give CeilToInt(7/3) = 3 rows, and the
            // first row holds 3 objects.
            numberOfRows = Mathf.CeilToInt((float) totalNumberOfObjects / maxObjectsOnRow);
            numberOfObjec = Mathf.Min(totalNumberOfObjects, maxObjectsOnRow);
        }

        // With 3 objects of width 1, x starts at -1 and goes -1, 0, 1. With 3 rows of height 1,
        // the top row sits at y = 1, and the rows step down through 0 and -1.
        float startingX = -1f*(numberOfObjec-1)/2f*objectWidth;
        float startingY = (numberOfRows - 1) / 2f * objectHeight;

        int objectsOnRowAlreadyOrdered = 0;

        foreach (var targetObject in activeTargetObjects)
        {
            targetObject.localPosition = new Vector3(startingX, startingY, 0) + offset;
            // Counts the objects not yet placed. When a row fills, this count sizes the next row.
            totalNumberOfObjects--;

            startingX += objectWidth;
            objectsOnRowAlreadyOrdered++;

            if (maxObjectsOnRow > 0 && objectsOnRowAlreadyOrdered == maxObjectsOnRow)
            {
                // For the last row of the 7-object example, 1 object remains, so numberOfObjec is
                // 1, startingX is 0, and the object sits centred.
                numberOfObjec = Mathf.Min(totalNumberOfObjects, maxObjectsOnRow);
                startingX = -1f * (numberOfObjec - 1) / 2f * objectWidth;
                startingY -= objectHeight;
                objectsOnRowAlreadyOrdered = 0;
            }
        }
    }

    void UpdateActiveTargetObjects()
    {
        activeTargetObjects.Clear();

        foreach (var t in targetObjects)
        {
            // Inactive objects are skipped entirely, so the others close the gap.
            if (t.gameObject.activeInHierarchy)
            {
                activeTargetObjects.Add(t);
            }
        }
    }

    /// <summary>
    /// Appends to a new array one slot longer. The layout is not redone, so UpdateLayout must be
    /// called afterwards to place the new object.
    /// </summary>
    public void AddTargetObject(Transform targetObject)
    {
        Transform[] extendedTargetObjects = new Transform[targetObjects.Length + 1];
        for (int i = 0; i < targetObjects.Length; i++)
        {
            extendedTargetObjects[i] = targetObjects[i];
        }

        extendedTargetObjects[extendedTargetObjects.Length - 1] = targetObject;

        targetObjects = extendedTargetObjects;
    }
}
