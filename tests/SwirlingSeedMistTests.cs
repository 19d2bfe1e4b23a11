/*
 * Drives the SwirlingSeedMist component through reflection, calling its private Start and Update
 * as Unity would. The constructor resets the script's static shared texture and last-update time
 * so each test starts fresh. The tests check that one texture is shared across materials, that
 * emission is set only on materials that have an emission map, that redraws are limited by
 * interval and visibility, and that seeds missing a renderer or material cause no exception.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SwirlingSeedMistTests
{
    /// <summary>
    /// Passing true makes the type load throw, so every test fails at once if the script is absent.
    /// </summary>
    private static readonly Type Script = Type.GetType("YggdrasilSeeds.SwirlingSeedMist, Assembly-CSharp", true);
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    public SwirlingSeedMistTests()
    {
        Script.GetField("sharedSwirlTex", Private).SetValue(null, null);
        // Statics outlive a test, so the timestamp is reset to keep an earlier test's time from
        // suppressing the first redraw.
        Script.GetField("lastUpdateTime", Private).SetValue(null, -1f);
    }

    // Adds the script to a seed and calls Start, as Unity does.
    private static Component Seed(Material material)
    {
        var seed = new GameObject();
        var renderer = seed.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
        // Marked visible so Update's redraw can proceed; the second test clears this to check for
        // no redraw.
        renderer.isVisible = true;
        var script = seed.AddComponent(Script);
        Call(script, "Start");
        return script;
    }

    private static void Call(Component script, string method) => Script.GetMethod(method, Private).Invoke(script, null);

    private static Color[] Pixels(Material material) => ((Texture2D)material.mainTexture).GetPixels();

    [Fact]
    public void StartSharesOneTextureAndSetsEmissionOnlyWhereTheShaderHasIt()
    {
        var emissive = new Material("_EmissionMap");
        var plain = new Material();
        Seed(emissive);
        Seed(plain);

        Assert.Same(emissive.mainTexture, plain.mainTexture);
        Assert.Same(emissive.mainTexture, emissive.GetTexture("_EmissionMap"));
        Assert.Null(plain.GetTexture("_EmissionMap"));
        var pixels = Pixels(emissive);
        var heart = pixels[16 * 32 + 8];
        Assert.True(heart.r > 0.9f && heart.g > 0.6f && heart.b < 0.3f, "heart is gold");
        var corner = pixels[0];
        Assert.True(corner.g > corner.r && corner.b > corner.r, "corner is teal");
    }

    [Fact]
    public void UpdateRedrawsOncePerIntervalWhileVisible()
    {
        var material = new Material();
        var script = Seed(material);
        var drawn = Pixels(material);

        Time.time = 1f;
        Call(script, "Update");
        var redrawn = Pixels(material);
        Assert.NotEqual(drawn, redrawn);

        // Only 0.05 after the redraw at 1, too soon for another, so the pixels stay equal.
        Time.time = 1.05f;
        Call(script, "Update");
        Assert.Equal(redrawn, Pixels(material));

        // By 2 the interval has passed, so unchanged pixels show that invisibility alone blocks
        // the redraw.
        Time.time = 2f;
        script.GetComponent<MeshRenderer>().isVisible = false;
        Call(script, "Update");
        Assert.Equal(redrawn, Pixels(material));
    }

    [Fact]
    public void SeedWithoutRendererOrMaterialIsLeftAlone()
    {
        Time.time = 1f;
        // These pass just by not throwing: the first seed has a renderer with no material, the
        // second has no renderer.
        Call(Seed(null), "Update");
        var bare = new GameObject().AddComponent(Script);
        Call(bare, "Start");
        Call(bare, "Update");
    }
}
