/*
 * Asset made from the TinyUI/UISettings create menu. It groups input thresholds, screen fitting,
 * gizmo drawing, background scrolling, sort orders, transitions and currency-collect tuning for
 * the UI. It holds only data: for example, UITextureMover reads BGDirection and BGSpeed from
 * Game.Def.uiSettings every frame.
 */
using UnityEngine;

namespace PRIDALIN.DQ2
{
  [CreateAssetMenu(fileName = "UISettings", menuName = "TinyUI/UISettings")]
  public class UISettings : ScriptableObject
  {
    [Tooltip("How much the mouse has to be moved after pressing a button before it starts to send out drag events.")]
    public float mouseClickThreshold = 0f;
    [Tooltip("How far the mouse is allowed to move in pixels before it's no longer considered for click events, if the click notification is based on delta.")]
    public float mouseDragThreshold;

    [Tooltip("How much the touch has to be moved after pressing a button before it starts to send out drag events.")]
    public float touchClickThreshold;
    [Tooltip("How far the touch is allowed to move in pixels before it's no longer considered for click events, if the click notification is based on delta.")]
    public float touchDragThreshold;

    public Vector3 defaultPos = Vector3.zero;

    public bool FitHeight = true;
    public bool FitWidth = false;

    public int Width = 170;
    public int Height = 300;
    public int screenSortOrder = 0;

    public float doubleClickTime = 0.5f;

    public RenderTexture screenshotTexture;  // for screenshot render texture

    public bool DrawGizmos;

    public bool DrawCorners = false;
    public bool DrawMiddles = false;
    public bool DrawInnerLines = false;
    public bool DrawDiagonals = false;
    public bool DrawGridLines;
    public bool DrawTransPositions = false;
    [Header("UI Gizmos")]
    public Color GizmoColor = Color.red;
    public Color GridColor = Color.cyan;
    public UIGridType gridType = UIGridType.Pixels;
    public int NumLines = 10;
    public bool UseUISnappingTool = true;

    [Header("Game Gizmos")]
    public bool UseGameGridSnapping;
    public Color GameGridColor = Color.cyan;

    [Header("Language")]
    public LocalizedLanguage language;

    [Header("Main Background Settings")]
    public Vector2 BGDirection;
    public float BGSpeed;
    public float BGFlashTime = 0.50f;
    public float BGFlashAmount = .8f;

    public float windowTransSpeed = 0.3125666f;
    /// <summary>
    /// With the defaults, screenSortOrder 0, subScreenSortOrder 1 and popupSortOrder 2 form a
    /// rising order.
    /// </summary>
    public int subScreenSortOrder = 1;
    public int popupSortOrder = 2;
    [Header("Inner Screen Settings")]
    public float innerScreenPadding;
    [Tooltip("How far you have to drag on a UICenterOnChild component before it goes to the next page")]
    public float nextPageThreshold = 75f;

    [Header("Screen Transitions")]
    public TransitionDef[] Transitions;

    [Header("Currency Collect Settings")]
    public TinySprite.HighlightArgs currencyCollectHighlight;
    public float currencyCollectSpeed = 3.0f;
    public float currencyCollectMidPointOffset = 0.5f;
    public float currencyCollectStaringOffset = 0.1f;
    public float currencyCollectSpawnDelay = 0.1f;
  }
}
