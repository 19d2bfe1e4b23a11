// Plays the engine's part for the seed script: adds it to a visible seed, calls Start once and
// Update every frame for 2 seconds at 60 frames a second, and writes the seed's texture out as
// a PPM image at 0 s, 1 s and 2 s.
using System.Reflection;
using System.Text;
using UnityEngine;

var seed = new GameObject();
var renderer = seed.AddComponent<MeshRenderer>();
renderer.sharedMaterial = new Material("_EmissionMap");
renderer.isVisible = true;
var script = seed.AddComponent(Type.GetType("YggdrasilSeeds.SwirlingSeedMist, Assembly-CSharp", true));
void Call(string method) => script.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(script, null);

Call("Start");
for (int frame = 0; frame <= 120; frame++)
{
    Time.time = frame / 60f;
    Call("Update");
    if (frame % 60 != 0)
        continue;
    var pixels = ((Texture2D)renderer.sharedMaterial.mainTexture).GetPixels();
    var ppm = new StringBuilder("P3\n32 32\n255\n");
    for (int y = 31; y >= 0; y--)
    {
        for (int x = 0; x < 32; x++)
        {
            var c = pixels[y * 32 + x];
            ppm.Append($"{MathF.Round(c.r * 255)} {MathF.Round(c.g * 255)} {MathF.Round(c.b * 255)} ");
        }
        ppm.Append('\n');
    }
    var name = $"seed-{frame / 60}s.ppm";
    File.WriteAllText(name, ppm.ToString());
    Console.WriteLine($"wrote {name}");
}
