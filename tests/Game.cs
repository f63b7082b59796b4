// What every test shares: a fresh engine (objects, save, time, input) and the helpers that build
// the objects a scene would hold with the fields the editor would set.
using System;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest() { Host.Reset(); }
    public void Dispose() { Host.Reset(); }

    protected static GameObject Make(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }
    protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
}
