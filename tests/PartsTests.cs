/*
 * Builds a small scene in code for each component, loads it through the Play helpers and checks
 * the result after some frames. The three cases are a walker steered by the stick over a sphere, a
 * spawner scattering copies around itself, and an object marked to survive a scene change.
 * Components made inside a scene builder are kept in locals so the assertions can reach them.
 */
using UnityEngine;
using Xunit;

/// <summary> The parts with no scene of their own, each in a small scene of the test's. </summary>
public class PartsTests : Play
{
    [Fact]
    public void PlayerMoveOnSphereMovesWithTheAxesAlongTheViewAndStaysOnTheSurface()
    {
        PlayerMoveOnSphere walker = null;
        Engine.AddScene("Planet", () =>
        {
            GameObject camera = new GameObject("Camera", typeof(Camera));
            camera.tag = "MainCamera";
            // Yawing the camera 90 degrees points its forward along +X, so pushing the stick
            // forward must raise the walker's x.
            camera.transform.rotation = Quaternion.Euler(0, 90, 0);
            SphereCollider planet = new GameObject("Planet", typeof(SphereCollider)).GetComponent<SphereCollider>();
            planet.radius = 2;
            planet.transform.position = new Vector3(1, 0, 0);
            walker = new GameObject("Walker").AddComponent<PlayerMoveOnSphere>();
            walker.transform.position = new Vector3(1, 3, 0);
            walker.transform.localScale = new Vector3(1, 0.5f, 1);
            walker.Sphere = planet;
        });
        Open("Planet");
        Vector3 start = walker.transform.position;
        Do("stick 0 1", "wait 0.2");
        Vector3 up = walker.transform.position - walker.Sphere.transform.position;
        Assert.True(walker.transform.position.x - start.x > 0.5f);
        Assert.Equal(start.z, walker.transform.position.z, 3);
        // 2.25 is the planet radius 2 plus 0.25, half the walker's 0.5 height scale.
        Assert.Equal(2.25f, up.magnitude, 3);
        // The walker's up must match the surface normal taken from the sphere's center.
        Assert.True((walker.transform.up - up.normalized).magnitude < 0.001f);
    }

    [Fact]
    public void SpawnInCircleSpawnsAmountCopiesWithinRadiusOnce()
    {
        SpawnInCircle spawner = null;
        Engine.AddScene("Field", () =>
        {
            spawner = new GameObject("Spawner").AddComponent<SpawnInCircle>();
            spawner.transform.SetParent(new GameObject("Field").transform, false);
            spawner.transform.position = new Vector3(2, 0, 3);
            spawner.Prefab = Engine.Prefab(new GameObject("Tree"));
            spawner.Amount = 20;
            spawner.Radius = 5;
        });
        Open("Field");
        spawner.DoIt = true;
        Engine.Frame();
        Engine.Frame();
        Transform field = spawner.transform.parent;
        Assert.False(spawner.DoIt);
        // 21 children: the 20 copies plus the spawner itself, all under the spawner's parent.
        Assert.Equal(21, field.childCount);
        int onWholeRadians = 0;
        for (int i = 0; i < field.childCount; i++)
        {
            Vector3 d = field.GetChild(i).position - spawner.transform.position;
            Assert.True(d.magnitude <= 5.001f);
            // Directions are spread over the circle, not on the 360 rays at whole radians.
            double angle = System.Math.Atan2(d.z, d.x);
            // The spawner's own entry is skipped, since its offset is zero.
            for (int k = 0; k < 360 && field.GetChild(i) != spawner.transform; k++)
            {
                // An angle within 1e-3 of k radians, taken modulo 2π, counts as a hit on that
                // whole-radian ray.
                onWholeRadians += System.Math.Abs(System.Math.IEEERemainder(angle - k, 2 * System.Math.PI)) < 1e-3 ? 1 : 0;
            }
        }
        Assert.True(onWholeRadians < 10);
    }

    [Fact]
    public void DontDestoryObjectKeepsItsObjectAcrossASceneLoad()
    {
        GameObject kept = null;
        GameObject other = null;
        Engine.AddScene("Lobby", () =>
        {
            kept = new GameObject("Kept", typeof(DontDestoryObject));
            other = new GameObject("Other");
        });
        Open("Lobby");
        // Reloads MainMenu; a destroyed object compares false, so only the marked one should
        // remain.
        Open();
        Assert.True(kept);
        Assert.False(other);
    }
}
