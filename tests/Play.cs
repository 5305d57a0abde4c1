using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

// The engine is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host's own commands and reads what a player would see.</summary>
static class Play
{
    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Assert.Equal("", Host.Run(command));
    }

    public static void Near(float expected, float actual, float within = 0.2f) => Assert.InRange(actual, expected - within, expected + within);

    public static string SceneName => SceneManager.GetActiveScene().name;

    public static T Find<T>() => Object.FindObjectOfType<T>();

    public static GameObject[] Named(string name) => Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray();

    public static int Tiles(string tileName)
    {
        var tilemap = Find<Tilemap>();
        return tilemap.cellBounds.allPositionsWithin.Count(p => tilemap.GetTile(p)?.name == tileName);
    }

    public static bool Shown(string path) => GameObject.Find(path) != null;
}
