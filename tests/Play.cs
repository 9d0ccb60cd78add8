using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time, each from Level.Start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Typed input lines through the example's level, and what the tests read back.
public static class Play
{
    public static void Lines(params string[] lines)
    {
        foreach (string line in lines)
        {
            Level.Run(line);
        }
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
