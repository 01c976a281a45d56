/*
 * Empty component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class StageDetails : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
