/*
 * Prints timeLeft, summed from Time.deltaTime each frame, beside WaitForSeconds delays so the two
 * clocks can be compared. Timing_test3 starts Timing_test at once and Timing_test2 about 2 seconds
 * later, so their messages interleave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Testcoroutine : MonoBehaviour
{
    float timeLeft;

    void Start()
    {

        StartCoroutine(Timing_test3());
    }

    void Update()
    {
        // Counts from this object's first frames, not from each coroutine's start, so
        // Timing_test2's readings include the 2 seconds before it began.
        timeLeft += Time.deltaTime;
    }

    IEnumerator Timing_test()
    {
        print("Test just started");
        yield return new WaitForSeconds(5);
        print(timeLeft + " timer (real time counter should be 5)");
        print("Its been 5 seconds");
        yield return new WaitForSeconds(3);
        print(timeLeft + " timer (real time counter should be 8)");
        print("Its been 8 seconds and 3 since last thing");
    }

    IEnumerator Timing_test2()
    {
        print("Test 2 just started");
        yield return new WaitForSeconds(6);
        print(timeLeft + " timer (real time counter should be 6)");
        print("Its been 6 seconds");
        yield return new WaitForSeconds(4);
        print(timeLeft + " timer (real time counter should be 10)");
        print("Its been 10 seconds and 4 since last thing");
    }

    IEnumerator Timing_test3()
    {
        print("Merged Test just started");
        StartCoroutine(Timing_test());
        yield return new WaitForSeconds(2);
        print("2 second delay");
        StartCoroutine(Timing_test2());
    }
}
