using UnityEngine;

namespace YggdrasilSeeds
{
    /// <summary>
    /// Procedural swirling golden orb for Seeds of Yggdrasil - mesh arc cluster.
    /// Two caustic arc clusters with a gold heart fading through amber into
    /// shifting teal caustics at the edges.
    /// </summary>
    internal class SwirlingSeedMist : MonoBehaviour
    {
        private static Texture2D sharedSwirlTex;
        private static Color[] pixelBuffer;
        private static float lastUpdateTime = -1f;

        private static readonly Color GoldHeart    = new Color(1.00f, 0.78f, 0.18f);
        private static readonly Color WarmAmber    = new Color(0.92f, 0.62f, 0.25f);
        private static readonly Color BrightTeal   = new Color(0.32f, 0.88f, 0.78f);
        private static readonly Color DeepTeal     = new Color(0.08f, 0.42f, 0.44f);

        private const float UpdateInterval = 0.066f;
        private MeshRenderer cachedRenderer;

        private void Start()
        {
            if (sharedSwirlTex == null)
            {
                sharedSwirlTex = new Texture2D(32, 32, TextureFormat.RGBA32, false);
                pixelBuffer = new Color[32 * 32];
                UpdateSwirlTexture(0f);
            }
            cachedRenderer = GetComponent<MeshRenderer>();
            if (cachedRenderer != null && cachedRenderer.sharedMaterial != null)
            {
                // Writing to sharedMaterial changes every renderer that uses this material, not
                // just this seed.
                cachedRenderer.sharedMaterial.mainTexture = sharedSwirlTex;
                if (cachedRenderer.sharedMaterial.HasProperty("_EmissionMap"))
                {
                    cachedRenderer.sharedMaterial.SetTexture("_EmissionMap", sharedSwirlTex);
                }
            }
        }

        private void Update()
        {
            if (sharedSwirlTex == null || cachedRenderer == null || !cachedRenderer.isVisible)
                return;
            float now = Time.time;
            // lastUpdateTime is static, so the first visible seed each interval redraws for all of
            // them. The texture updates about 15 times a second however many seeds exist. The -1
            // start lets the first Update draw at once.
            if (now - lastUpdateTime < UpdateInterval)
                return;
            lastUpdateTime = now;
            UpdateSwirlTexture(now * 2.2f);
        }

        private static void UpdateSwirlTexture(float t)
        {
            for (int y = 0; y < 32; y++)
            {
                // Dividing by 31 maps the edge pixels to exactly 0 and 1.
                float yNorm = y / 31.0f;
                for (int x = 0; x < 32; x++)
                {
                    float xNorm = x / 31.0f;
                    
                    // Two caustic arc clusters, one centred on each horizontal half
                    float dx1 = xNorm - 0.25f;
                    float dx2 = xNorm - 0.75f;
                    // Measures from the nearer cluster centre. At xNorm 0.5 the tie goes to dx2.
                    // For example, x=8 gives xNorm≈0.258 and dx≈0.069.
                    float dx = (Mathf.Abs(dx1) < Mathf.Abs(dx2)) ? (dx1 * 8.5f) : (dx2 * 8.5f);
                    float dy = (yNorm - 0.5f) * 2.8f;
                    
                    float angle = Mathf.Atan2(dy, dx);
                    float dist = Mathf.Sqrt(dx * dx + dy * dy);
                    
                    // primary fast circular / polar arcs
                    float swirl1 = Mathf.Sin(angle * 2.0f + dist * 8.0f - t) * 0.5f + 0.5f;
                    
                    // secondary organic layered wobble (caustic interference)
                    float swirl2 = Mathf.Cos(yNorm * 18.0f - t * 1.4f + Mathf.Sin(xNorm * 22.0f + t * 0.8f) * 1.5f) * 0.5f + 0.5f;
                    
                    // blended caustic determines internal heart depth
                    float s = swirl1 * 0.65f + swirl2 * 0.35f;
                    
                    // gold core, amber transition zone (dist 0.22-0.38), teal caustics beyond
                    Color tealCaustic = Color.Lerp(DeepTeal, BrightTeal, s);
                    // Since s runs 0 to 1, the band edges move by up to ±0.09, which makes the
                    // gold/teal boundary ripple.
                    float distCaustic = dist + (s - 0.5f) * 0.18f;
                    Color finalCol;
                    // Both sides give WarmAmber at 0.22, and the second lerp reaches tealCaustic at
                    // 0.38, so the bands have no seams.
                    if (distCaustic < 0.22f)
                        finalCol = Color.Lerp(GoldHeart, WarmAmber, distCaustic / 0.22f);
                    else if (distCaustic < 0.38f)
                        finalCol = Color.Lerp(WarmAmber, tealCaustic, (distCaustic - 0.22f) / 0.16f);
                    else
                        finalCol = tealCaustic;
                    pixelBuffer[y * 32 + x] = finalCol;
                }
            }
            sharedSwirlTex.SetPixels(pixelBuffer);
            sharedSwirlTex.Apply(false);
        }
    }
}
