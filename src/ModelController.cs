/*
 * Fires the "Attack" or "Hit" trigger on this GameObject's required Animator.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ModelController : MonoBehaviour
{
    public void Attack()
    {
        GetComponent<Animator>().SetTrigger("Attack");
    }

    public void Hit()
    {
        GetComponent<Animator>().SetTrigger("Hit");
    }
}
