// Stand-in for LeanTween's LeanTest (its self-test reporter).
using UnityEngine;

public static class LeanTest
{
    public static int expected, tests, passes;
    public static bool testsFinished;

    // Records one check; the run counts as finished once the expected number has been reached.
    public static void debug(string name, bool didPass)
    {
        tests++;
        if (didPass) passes++;
        Debug.Log(formatB("#" + tests + " " + name + ": ") + (didPass ? "passed" : "failed"));
        if (expected > 0 && tests >= expected) testsFinished = true;
    }

    public static string formatB(string str) => "<b>" + str + "</b>";

    public static void overview()
    {
        Debug.Log(formatB("Ran " + tests + " of " + expected + " tests: " + passes + " passed, " + (tests - passes) + " failed"));
    }
}
