/*
 * Checks scene scripts beyond the tutorial: weather picked by level, cars following waypoints, a
 * shadow laid along the light, shader reporting, effects that destroy themselves and a marker
 * revealed by a kill. Each test builds its own objects, activates them and advances Engine time or
 * frames before asserting. Light and Car are shared builders for a tagged sun and a path-following
 * car.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    /// <summary>
    /// Builds a light tagged directionalLight with a pitch of 50 and the given yaw, active at once.
    /// </summary>
    static GameObject Light(float yaw)
    {
        GameObject light = Make("Sun", "directionalLight");
        light.AddComponent<Light>();
        light.transform.eulerAngles = new Vector3(50f, yaw, 0f);
        light.SetActive(true);
        return light;
    }

    [Fact]
    public void WeatherIsNightUpToLevelFourThenAnyOfThree()
    {
        Light light = Light(0f).GetComponent<Light>();
        GameObject rain = new GameObject("Rain");
        Material sunny = new Material(Shader.Find("Skybox")), night = new Material(Shader.Find("Skybox")), overcast = new Material(Shader.Find("Skybox"));
        HashSet<Material> seen = new HashSet<Material>();
        // Level 4 checks night; every later pass uses level 5 and a new WeatherScript until all
        // three skyboxes have shown up. The cap of 100 passes turns a missing skybox into a failed
        // count rather than an endless loop.
        for (int level = 4; seen.Count < 3 && level < 100; level++)
        {
            Constants.Selected_Level = level == 4 ? 4 : 5;
            WeatherScript weather = Make("Weather").AddComponent<WeatherScript>();
            weather.sunny = sunny;
            weather.night = night;
            weather.overcast = overcast;
            weather.Rain = rain;
            weather.gameObject.SetActive(true);
            Engine.Frame();
            if (level == 4)
            {
                Assert.Equal(0.1f, light.intensity);
                Assert.True(WeatherScript.NightLights);
                Assert.Null(RenderSettings.skybox);
                continue;
            }
            seen.Add(RenderSettings.skybox);
            // Rain is on exactly when the skybox is overcast, and NightLights exactly when it is
            // night.
            Assert.Equal(RenderSettings.skybox == overcast, rain.activeSelf);
            Assert.Equal(RenderSettings.skybox == night, WeatherScript.NightLights);
        }
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void CarDrivesItsWaypointsAndLoopsOrStops()
    {
        GameObject path = Make("Path");
        MovePoint[] points = new MovePoint[3];
        Vector3[] spots = { new Vector3(0f, 0f, 10f), new Vector3(10f, 0f, 10f), new Vector3(10f, 0f, 0f) };
        for (int i = 0; i < 3; i++)
        {
            points[i] = Make("Point", parent: path.transform).AddComponent<MovePoint>();
            points[i].transform.position = spots[i];
        }
        // Only the first point has Next set, so only it draws a line in the gizmo output below.
        points[0].Next = points[1].transform;
        path.SetActive(true);
        MoveCar once = Car(path, false), looping = Car(path, true);
        // At speed 10 for 6 s, the non-looping car stops with its agent off within 5 of the last
        // point; the looping one is still driving, 5 to 20 away.
        Engine.Run(6f);
        Assert.False(once.GetComponent<NavMeshAgent>().enabled);
        Assert.InRange(Vector3.Distance(once.transform.position, spots[2]), 0f, 5f);
        Assert.True(looping.GetComponent<NavMeshAgent>().enabled);
        Assert.InRange(Vector3.Distance(looping.transform.position, spots[2]), 5f, 20f);

        string drawn = Output(() => System.Array.ForEach(points, p => p.gameObject.SendMessage("OnDrawGizmos")));
        // Carriage returns are dropped so the comparison holds for either newline style; points
        // without Next print nothing.
        Assert.Equal("Gizmos line (0.0, 0.0, 10.0) to (10.0, 0.0, 10.0)\nGizmos sphere (0.0, 0.0, 10.0) radius 1\n", drawn.Replace("\r", ""));
    }

    static MoveCar Car(GameObject path, bool loop)
    {
        GameObject car = Make("Car");
        car.AddComponent<NavMeshAgent>().speed = 10f;
        MoveCar move = car.AddComponent<MoveCar>();
        move.Path = path.transform;
        move.loop_path = loop;
        move.is_auto_move = true;
        car.SetActive(true);
        return move;
    }

    [Fact]
    public void CarShadowLiesAlongTheLight()
    {
        Light(30f);
        GameObject car = Make("Car");
        GameObject shadow = Make("Shadow", parent: car.transform);
        shadow.AddComponent<CarShadow>();
        car.SetActive(true);
        // The light's yaw of 30 degrees gives an offset of (2.5, 0, 4.33). The shadow must keep
        // that world offset from the car at headings 0, 90 and 200.
        Vector3 along = new Vector3(5f * Mathf.Sin(Mathf.PI / 6f), 0f, 5f * Mathf.Cos(Mathf.PI / 6f));
        foreach (float heading in new[] { 0f, 90f, 200f })
        {
            car.transform.eulerAngles = new Vector3(0f, heading, 0f);
            Engine.Frame();
            Assert.Equal(0f, Vector3.Distance(along, shadow.transform.position - car.transform.position), 3);
        }
    }

    [Fact]
    public void ShaderFinderReportsMatchingMaterialsAcrossLoads()
    {
        MeshRenderer tank = Make("Tank").AddComponent<MeshRenderer>();
        tank.materials = new[] { new Material(Shader.Find("Reflective/Bumped Diffuse")) { name = "Chrome" }, new Material(Shader.Find("Standard")) { name = "Paint" } };
        tank.gameObject.SetActive(true);
        GameObject finder = Make("ShaderFind");
        finder.AddComponent<ShaderFind>();
        finder.SetActive(true);
        string log = Output(() => Engine.Run(2.1f));
        Assert.Equal("Chrome", log.Trim());

        // After the load the finder still exists, and within 5 s it reports the new Glass
        // material.
        Application.LoadLevel("Next");
        MeshRenderer glass = new GameObject("Glass").AddComponent<MeshRenderer>();
        glass.materials = new[] { new Material(Shader.Find("Reflective Bumped Additive")) { name = "Glass" } };
        log = Output(() => Engine.Run(5f));
        // Unity's == against null is true for destroyed objects, so this shows the finder survived
        // the load.
        Assert.False(finder == null);
        Assert.Equal("Glass", log.Trim());
    }

    [Fact]
    public void EffectsRemoveThemselves()
    {
        GameObject explosion = Make("Explosion");
        explosion.AddComponent<explosionScript>();
        GameObject smoke = Make("Smoke");
        smoke.AddComponent<ParticleEmitter>();
        smoke.AddComponent<ParticleAnimator>();
        smoke.AddComponent<SmokeScript>();
        GameObject boom = (GameObject)Object.Instantiate(explosion, Vector3.zero, Quaternion.identity);
        smoke.SetActive(true);
        // Smoke is gone within 0.9 s; the explosion copy lasts past 0.9 s but not past 1.1 s.
        Engine.Run(0.9f);
        Assert.False(boom == null);
        Assert.True(smoke == null);
        Engine.Run(0.2f);
        Assert.True(boom == null);
    }

    [Fact]
    public void MarkerShowsAfterTheFirstKill()
    {
        GameObject tank = new GameObject("Tank");
        MeshRenderer marker = Make("Marker").AddComponent<MeshRenderer>();
        marker.enabled = false;
        marker.gameObject.AddComponent<invisibleBefore1stKill>().firstTank = tank;
        marker.gameObject.SetActive(true);
        Engine.Frame();
        Assert.False(marker.enabled);
        // The marker stays hidden while firstTank exists and shows the frame after it is
        // destroyed.
        Object.Destroy(tank);
        Engine.Frame();
        Assert.True(marker.enabled);
    }
}
