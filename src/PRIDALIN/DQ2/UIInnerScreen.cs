using UnityEngine;

namespace PRIDALIN.DQ2
{
  /// <summary>
  /// Screen inside the main screen that switches itself on and off by whether it is in view.
  /// </summary>
  public class UIInnerScreen : MonoBehaviour
  {
    [System.NonSerialized]
    public int index; // maps to the TutorialControl index
    [System.NonSerialized]
    public UIWidget main;
    public Bounds bounds;

    [System.NonSerialized]
    public GameObject cachedGameObject;
    [System.NonSerialized]
    public Transform cachedTransform;

    [System.NonSerialized]
    public bool isVisible = false;

    [System.NonSerialized]
    public bool initialized = false;  // initialized means that we've called InitializeInnerScreen on it once and since then we therefore don't have to check it getting inactive/active anymore

    public void SetAlpha(float alpha)
    {
      if (main != null)
      {
        main.alpha = alpha;
      }
    }

    public virtual void LocalizationChanged(LocalizedLanguage newLanguage)
    {
      if (cachedTransform != null)
      {
        TinyLabel[] labels = cachedTransform.GetComponentsInChildren<TinyLabel>(true);
        for (int i = 0; i < labels.Length; i++)
        {
          TinyLabel label = labels[i];
          label.LocalizationChanged();
        }
      }
    }
    public virtual void Init() { }
    public virtual bool CheckForNewNotifications()
    {
      return false;
    }
    public virtual void Tick(float dt)
    {
      // cache these components
      if (cachedTransform == null)
      {
        cachedTransform = transform;
        cachedGameObject = transform.gameObject;
      }

      // get the new bounds
      bounds = new Bounds(cachedTransform.position, new Vector2(ScreenGame.WidthNoPad, ScreenGame.HeightNoPad * 0.9f));
      isVisible = ScreenGame.IsVisible(bounds);

      // Nothing is switched before initialization, so a screen not yet set up stays as it is.
      if (initialized)
      {
        if (isVisible)
        {
          gameObject.SetActiveIfNot(true);
        }
        // if it's not visible and it's not the selected inner screen
        else if (ScreenGame.selectedInnerScreen != this)
        {
          // if it's not visible, make it inactive
          gameObject.SetActiveIfNot(false);
        }
      }
    }


    void OnDrawGizmos()
    {
      // Gizmos can draw before Tick has run, so the cache is filled here as well.
      if (cachedTransform == null)
      {
        cachedTransform = transform;
        cachedGameObject = transform.gameObject;
      }

      Gizmos.color = (isVisible ? Color.green : Color.red);
      Gizmos.DrawWireCube(bounds.center, bounds.size);
    }
  }
}
