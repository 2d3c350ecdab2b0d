/*
 * Turns the OnClick, OnHover and OnPress messages sent to its object into calls. A click runs
 * clickCallback first, then every subscriber in the order Subscribe added it. Hover passes its
 * flag to hoverCallback. A press scales the object to 0.9 on x and y, and a release sets the scale
 * to one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Receives NGUI's input events on its object.
    /// </summary>
    public class TinyButton : MonoBehaviour
    {
        public Action clickCallback;
        public Action<bool> hoverCallback;
        /// <summary>
        /// Whether a press shows the press effect (the button shrinks while held).
        /// </summary>
        public bool activeOnPress = true;

        /// <summary>
        /// Subscribers are only ever added, never removed, so an action subscribed twice runs twice
        /// on each click.
        /// </summary>
        readonly List<Action> _subscribers = new List<Action>();

        public void Subscribe(Action onClick)
        {
            _subscribers.Add(onClick);
        }

        void OnClick()
        {
            if (clickCallback != null)
            {
                clickCallback();
            }
            for (int i = 0; i < _subscribers.Count; i++)
            {
                _subscribers[i]();
            }
        }

        void OnHover(bool isOver)
        {
            if (hoverCallback != null)
            {
                hoverCallback(isOver);
            }
        }

        void OnPress(bool isPressed)
        {
            if (activeOnPress)
            {
                transform.localScale = isPressed ? new Vector3(0.9f, 0.9f, 1f) : Vector3.one;
            }
        }
    }
}
