/*
 * Provides a coroutine that waits a whole number of seconds. The wait only takes effect when the
 * coroutine is run with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class CoroutineScheduler : MonoBehaviour
{
  internal IEnumerator	WaitFor(int delay)
  {
    yield return new WaitForSeconds (delay);
  }
}
