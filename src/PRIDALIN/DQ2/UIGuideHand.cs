/*
 * Shows a guide hand that moves to a target while a dimmed full-screen shield blocks other input,
 * then waits until the hand is hidden. Init must run first: it finds the Background and ClickArea
 * children and hooks the click and hover handlers. The PointAt overloads all end in the
 * Func<Vector3?> version. That version stores the flags, the passthrough target and the position
 * getter, moves the hand, enables the click collider, and then waits until state becomes Inactive.
 * Tick keeps the hand on a moving target after arrival, and UIPassthrough sends clicks on the
 * click area on to passTarget.
 */
using UnityEngine;
using System.Collections;
using System;
using PRIDALIN.DQ2.Utils;

namespace PRIDALIN.DQ2
{
  public class UIGuideHand
  {
    /// <summary>
    /// Seconds passed to MoveItWorld for the trip to the target; Init sets it to 0.
    /// </summary>
    public float travelDuration = 0.0f;

    public UITexture shieldBG;
    /// <summary>
    /// The three properties below read this field; PointAt's waiting loop ends only when Hide sets
    /// it to Inactive.
    /// </summary>
    public GuideHandState state;
    public Animator animator;
    public CircleCollider2D clickCollider;
    public UIPassthrough passthrough;
    public GuideHandFlags flags;

    public Transform cachedTransform;
    /// <summary>
    /// Called again on every Tick; a null result leaves the hand where it is.
    /// </summary>
    public Func<Vector3?> getTargetPos;

    public Transform transform;
    public bool IsActive
    {
      get { return state != GuideHandState.Inactive; }
    }
    public bool IsMoving
    {
      get { return state == GuideHandState.Moving; }
    }
    public bool HasReachedTarget
    {
      get { return state == GuideHandState.AtTarget; }
    }

    public void Init(Transform handTransform)
    {
      travelDuration = 0;
      transform = handTransform;
      transform.Reset();

      Transform shield = transform.Find("Background");
      if (Game.SanityCheck(shield))
      {
        shieldBG = shield.GetOrAddComponent<UITexture>();
        if (Game.SanityCheck(shieldBG))
        {
          shieldBG.shader = Shader.Find("Unlit/Transparent Colored");
          float width = 128;
          float height = 128;
          // With 128 x 128 this gives x = y = -65, half the rect size plus one.
          float x = -width * 0.5f - 1;
          float y = -height * 0.5f - 1;
          shieldBG.uvRect = new Rect(x, y, width, height);    // takes from bottom-left corner, wraps
          shieldBG.color = new Color(0.05f, 0.01f, 0.08f, 0.75f);
          shieldBG.width = 8192;
          shieldBG.height = 8192;
          shieldBG.mainTexture = Game.LoadRes<Texture>("Textures/GuideHandTexture");

          animator = transform.GetComponentInChildren<Animator>();

          // box collider to clear pointer input
          BoxCollider2D box = shieldBG.GetOrAddComponent<BoxCollider2D>();
          if (Game.SanityCheck(box))
          {
            box.size = new Vector2(shieldBG.width, shieldBG.height);
            box.isTrigger = true;
          }

          // get the inner clicker
          Transform clickArea = shieldBG.transform.Find("ClickArea");
          if (Game.SanityCheck(clickArea))
          {
            passthrough = clickArea.GetOrAddComponent<UIPassthrough>();
            clickCollider = clickArea.GetComponent<CircleCollider2D>();

            TinyButton button = clickArea.GetComponent<TinyButton>();
            if (Game.SanityCheck(button))
            {
              // Both handlers act only in the AtTarget state, so input during travel is ignored.
              button.Subscribe(OnClickHandler);
              button.hoverCallback = OnHoverHandler;
              button.activeOnPress = false;
            }
          }
        }
      }
    }
    public void Tick(float dt)
    {
      // While the state is Moving, MoveItWorld drives the position; Tick only follows the target
      // after arrival.
      if (HasReachedTarget && getTargetPos != null)
      {
        Vector3? targetPos = getTargetPos();
        if (targetPos.HasValue)
        {
          transform.position = targetPos.Value;
        }
      }
    }

    public void Hide()
    {
      state = GuideHandState.Inactive;
      transform.Hide();
    }


    void OnHoverHandler(bool isHovering)
    {
      if (HasReachedTarget && (flags & GuideHandFlags.EndOnHover) != 0)
      {
        Hide();
      }
    }
    void OnClickHandler()
    {
      if (HasReachedTarget)
      {
        Hide();
      }
    }

    Vector3? GetTargetPosition(Transform target)
    {
      Vector3? result = default(Vector3?);
      // Unity's bool check makes a destroyed target return null instead of a stale position.
      if (target)
      {
        result = target.position;
      }
      return result;
    }

    public IEnumerator PointAt(Component target, GuideHandFlags flags = GuideHandFlags.None)
    {
      if (Game.SanityCheck(target))
      {
        Transform targetTransform = target.transform;
        // The same transform is both the point target and the pass target.
        yield return Game.Run(PointAt(targetTransform, targetTransform, flags));
      }
    }
    public IEnumerator PointAt(Transform pointTarget, Transform passTarget = null, GuideHandFlags flags = GuideHandFlags.None)
    {
      if (Game.SanityCheck(pointTarget))
      {
        if (passTarget == null)
        {
          passTarget = pointTarget;
        }

        // The lambda reads pointTarget's position on each call, so a target that moves is still
        // followed.
        yield return Game.Run(PointAt( () => GetTargetPosition(pointTarget), passTarget, flags));
      }
    }
    public IEnumerator PointAt(Func<Vector3?> getTargetPos, Transform passTarget = null, GuideHandFlags flags = GuideHandFlags.None)
    {
      // Needs the parts that Init found; if any is missing or getTargetPos is null, the coroutine
      // ends at once.
      if (Game.SanityCheck(transform && shieldBG && clickCollider && getTargetPos != null))
      {
        this.flags = flags;
        passthrough.target = passTarget;
        this.getTargetPos = getTargetPos;

        // disable the button while the hand is up
        bool activeOnPress = false;
        // The pass target's activeOnPress is saved here and restored at 197 once the hand is
        // hidden.
        TinyButton button = passTarget ? passTarget.GetComponent<TinyButton>() : null;
        if (button)
        {
          activeOnPress = button.activeOnPress;
          button.activeOnPress = false;
        }
        
        if ((flags & GuideHandFlags.FromCenter) != 0)
        {
          transform.Reset();
        }
        transform.Show();

        // only show alpha if the flag tells us to
        bool hideShield = (flags & GuideHandFlags.HideShield) != 0;
        shieldBG.gameObject.SetActiveIfNot(!hideShield);
        if (!hideShield)
        {
          // Started without yielding, so the fade runs while the hand travels.
          Game.Run(Coroutines.Fade(shieldBG, 0, 0.3f, 0.1f));
        }

        state = GuideHandState.Moving;
        // Turned off during travel so the hand can't be clicked before it arrives.
        clickCollider.enabled = false;
        yield return Game.Run(Coroutines.MoveItWorld(transform, getTargetPos, travelDuration));
        state = GuideHandState.AtTarget;
        clickCollider.enabled = true;

        // wait until someone lets us know we're done
        while (IsActive)
        {
          yield return null;
        }

        if (button)
        {
          button.activeOnPress = activeOnPress;
        }
      }
    }
  }
}
