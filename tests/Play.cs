using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Level 1 from the start, after its first frame, with the ball parked at rest in the top left corner.</summary>
public abstract class Play
{
    protected Play()
    {
        Program.Start();
        Run("seed 1", "frames 1");
        Park();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Program.Command(c);
    }

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    protected static GameObject Ball => GameObject.FindGameObjectWithTag("pallo");
    protected static pelinTarkistus Check => (pelinTarkistus)Object.FindObjectsOfType(typeof(pelinTarkistus)).Single();
    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    protected static GameObject TileAt(float x) => Engine.objects.First(g => g.GetComponent<TileControl>() && g.transform.position.x == x);
    protected static GameObject FloorAt(float x) => Tagged("maa").First(g => g.transform.position.x == x);
    protected static float[] TilesLeft() => Engine.objects.Where(g => g.GetComponent<TileControl>()).Select(g => g.transform.position.x).ToArray();

    /// <summary>The mouse command for a world position (40 pixels a unit, the camera at 1, 1.5).</summary>
    protected static string Mouse(float x, float y) => $"mouse {400 + 40 * (x - 1)} {300 + 40 * (y - 1.5f)}";

    protected static void Move(GameObject body, float x, float y, Vector2 velocity)
    {
        body.transform.position = new Vector3(x, y);
        body.rigidbody2D.velocity = velocity;
    }

    protected static void Park() => Move(Ball, -7.5f, 6, new Vector2());

    /// <summary>The ball falls onto the object once and is parked again.</summary>
    protected static void Hit(GameObject target)
    {
        var p = target.transform.position;
        Move(Ball, p.x, p.y + 1.2f, new Vector2(0, -50));
        Run("frames 3");
        Park();
    }

    /// <summary>A pickup falls onto the player.</summary>
    protected static GameObject Drop(string prefab, float x = 0, float y = -1.5f) =>
        (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, y), Quaternion.identity);
}
