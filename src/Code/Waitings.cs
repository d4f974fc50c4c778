/*
 * Shared yield instructions for coroutines, built once so that a wait such as yield return
 * Waitings.WAIT_TWO allocates nothing per use. One WaitForSeconds instance can be yielded by
 * several coroutines, and each waits the full duration. The waits run in scaled game time, so
 * setting Time.timeScale to 0 halts them.
 */
using UnityEngine;

public class Waitings
{
    /// <summary>
    /// Resumes after the frame has finished rendering, not after a fixed time.
    /// </summary>
    public static readonly WaitForEndOfFrame END_OF_FRAME = new WaitForEndOfFrame();

    public static readonly WaitForSeconds WAIT_POINT_ONE = new WaitForSeconds(0.1f);
    public static readonly WaitForSeconds WAIT_POINT_TWO = new WaitForSeconds(0.2f);
    public static readonly WaitForSeconds WAIT_POINT_THREE = new WaitForSeconds(0.3f);
    public static readonly WaitForSeconds WAIT_POINT_FIVE = new WaitForSeconds(0.5f);
    public static readonly WaitForSeconds WAIT_POINT_SIX = new WaitForSeconds(0.6f);
    public static readonly WaitForSeconds WAIT_POINT_SEVEN = new WaitForSeconds(0.7f);
    public static readonly WaitForSeconds WAIT_ONE = new WaitForSeconds(1f);
    public static readonly WaitForSeconds WAIT_ONE_POINT_FIVE = new WaitForSeconds(1.5f);
    public static readonly WaitForSeconds WAIT_TWO = new WaitForSeconds(2f);
    public static readonly WaitForSeconds WAIT_TWO_POINT_FIVE = new WaitForSeconds(2.5f);
    public static readonly WaitForSeconds WAIT_THREE = new WaitForSeconds(3f);
    public static readonly WaitForSeconds WAIT_THREE_POINT_FIVE = new WaitForSeconds(3.5f);
    public static readonly WaitForSeconds WAIT_FOUR = new WaitForSeconds(4f);
    public static readonly WaitForSeconds WAIT_FIVE = new WaitForSeconds(5f);
    public static readonly WaitForSeconds WAIT_SEVEN = new WaitForSeconds(7f);
    public static readonly WaitForSeconds WAIT_TEN = new WaitForSeconds(10f);
}
