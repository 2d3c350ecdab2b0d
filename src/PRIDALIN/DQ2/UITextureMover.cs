/*
 * Scrolls a UITexture's uvRect each frame by BGDirection times BGSpeed times elapsed real time.
 * Using realtimeSinceStartup keeps the scroll going while timeScale is 0.
 */
using UnityEngine;

namespace PRIDALIN.DQ2
{
  [RequireComponent(typeof(UITexture))]
  public class UITextureMover : MonoBehaviour
  {
    UITexture texture;

    float lastTime;

    void Awake()
    {
      texture = GetComponent<UITexture>();
    }
    void Update()
    {
      // Fetches again if Awake found no texture or it was destroyed.
      if (texture == null)
      {
        texture = GetComponent<UITexture>();
        if (texture == null)
        {
          return;
        }
      }
      float dt = Time.realtimeSinceStartup - lastTime;
      lastTime = Time.realtimeSinceStartup;

      // do texture offset
      Vector2 direction = Game.Def.uiSettings.BGDirection;
      float speed = Game.Def.uiSettings.BGSpeed;
      Rect uv = texture.uvRect;
      float newX = uv.x + dt * direction.x * speed;
      float newY = uv.y + dt * direction.y * speed;

      texture.uvRect = new Rect(newX, newY, uv.width, uv.height); 
    }
  }
}
