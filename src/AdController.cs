/*
 * Empty MonoBehaviour: only an empty constructor, no fields or behaviour.
 */
using UnityEngine;

public class AdController : MonoBehaviour
{
    public AdController()
    {
    }
}
