/*
 * Turns the sprite renderer off when covered or disposed and on once uncovered.
 */
using UnityEngine;

public class UncoverableStuff_SpriteRenderer : MonoBehaviour
{

    public SpriteRenderer sRenderer;


    void SM_Cover()
    {
        sRenderer.enabled = false;
    }


    void SM_GotUncovered()
    {
        sRenderer.enabled = true;
    }


    void SM_Dispose()
    {
        sRenderer.enabled = false;
    }


}
