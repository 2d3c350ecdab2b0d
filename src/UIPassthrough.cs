/*
 * Passes input messages received on this object to the target object and its children through
 * BroadcastMessage. This lets an overlay click area still reach the control beneath it;
 * UIGuideHand sets target to the highlighted element.
 */
using UnityEngine;
using System;
using PRIDALIN.DQ2;

public class UIPassthrough : MonoBehaviour
{
  [NonSerialized]
  public Transform target;

  void Dispatch(string message, object parameter = null)
  {
    // With no target, every message is dropped.
    if (target)
    {
      // A null parameter sends the message without an argument, as OnClick and OnSubmit need.
      if (parameter == null)
      {
        target.gameObject.BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
      }
      else
      {
        target.gameObject.BroadcastMessage(message, parameter, SendMessageOptions.DontRequireReceiver);
      }
    }
  }
  void OnPress(bool isPressed) { Dispatch("OnPress", isPressed); }
  void OnClick() { Dispatch("OnClick"); }
  void OnHover(bool isOver) { Dispatch("OnHover", isOver); }
  void OnDoubleClick() { Dispatch("OnDoubleClick"); }
  void OnSelect(bool isSelected) { Dispatch("OnSelect", isSelected); }
  void OnDrag(Vector2 delta) { Dispatch("OnDrag", delta); }
  void OnDrop(GameObject go) { Dispatch("OnDrop", go); }
  void OnSubmit() { Dispatch("OnSubmit"); }
  void OnScroll(float delta) { Dispatch("OnScroll", delta); }
}
