/*
 * Closes the assigned popup 0.6 seconds after this object starts, using a coroutine delay.
 */
using System.Collections;

using UnityEngine;

public class BlockThenSpawn : MonoBehaviour
{

    public TipControl popup;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        // The delay uses scaled time, so it pauses while Time.timeScale is zero.
        yield return new WaitForSeconds(0.6f);
        popup.Close();
    }
}
