/*
 * Hides the linked object when covered or disposed and shows it once uncovered.
 */
using UnityEngine;

public class UncoverableStuff_GameObject : MonoBehaviour
{

    public GameObject go;


    void SM_Cover()
    {
        go.SetActive(false);
    }


    void SM_GotUncovered()
    {
        go.SetActive(true);
    }


    void SM_Dispose()
    {
        go.SetActive(false);
    }

}
