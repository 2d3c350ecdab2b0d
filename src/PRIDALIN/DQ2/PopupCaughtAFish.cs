/*
 * Shows a popup for a freshly caught fish. It drops a hook, slides a content panel in, then counts
 * weight, length and rarity into labels and a three-segment score bar, and flags a new personal
 * best with a pulsing tint. Awake resolves the widget fields by name and builds an id-to-clip
 * table. SetContent must then receive a caught-fish request to load the fish, compute the bar
 * fractions and decide _newBest before TransInCR reads them. The static admiringCatch flag is
 * raised in SetContent and lowered in Cleanup, and it keeps NewBestCR's pulse loop running; the
 * buttons close the popup and hand control back to FishingManager.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using PRIDALIN.DQ2;
using PRIDALIN.DQ2.Utils;

namespace PRIDALIN.DQ2
{
	public class PopupCaughtAFish : UIBase
	{
		/// <summary>
		/// Duration in seconds of each tint pulse in NewBestCR; both labels pulse once per interval
		/// while admiringCatch is true.
		/// </summary>
		public float newBestPulseRate = 0.66f;
		/// <summary>
		/// Bar fill speed as a fraction of the full bar per second, scaled by Game.dt each frame;
		/// at 0.66 a segment worth 0.2 of the bar takes about 0.3 seconds.
		/// </summary>
		public float scoreFillRate = 0.66f;
		
		/// <summary>
		/// These fields are not serialized by Unity; Awake assigns each one through
		/// InstaFinderUtils.SetField with the field's own name as a string, so renaming a field
		/// also means changing that string.
		/// </summary>
		[System.NonSerialized]
		public BoxCollider2D ShareButton_BoxCollider2D;
		[System.NonSerialized]
		public BoxCollider2D LeaderBoardButton_BoxCollider2D;
		[System.NonSerialized]
		public BoxCollider2D OkayButton_BoxCollider2D;
		
		[System.NonSerialized]
		public PopupCaughtAFish PopupCaughtAFish_PopupCaughtAFish;
		
		[System.NonSerialized]
		public TinyButton ShareButton_TinyButton;
		[System.NonSerialized]
		public TinyButton LeaderBoardButton_TinyButton;
		[System.NonSerialized]
		public TinyButton OkayButton_TinyButton;
		
		[System.NonSerialized]
		public TinyLabel FishName_TinyLabel;
		
		[System.NonSerialized]
		public TinyLabel FishWeightLabel_TinyLabel;
			
		[System.NonSerialized]
		public TinyLabel FishLengthLabel_TinyLabel;
			
		[System.NonSerialized]
		public TinyLabel TotalSizeLabel_TinyLabel;
		
		[System.NonSerialized]
		public TinyLabel NewBestLabel_TinyLabel;
		
		[System.NonSerialized]
		public TinyLabel ShareButtonLabel_TinyLabel;
		
		[System.NonSerialized]
		public TinyLabel OkButtonLabel_TinyLabel;
		[System.NonSerialized]
		public TinyUIAnim LightBurst_TinyUIAnim;
		[System.NonSerialized]
		public TrailEmitter FishNameBG_TrailEmitter;
		[System.NonSerialized]
		public TrailEmitter FishDetailsBG_TrailEmitter;
		
		[System.NonSerialized]
		public Transform PopupCaughtAFish_T;
		
		[System.NonSerialized]
		public Transform Overlay_T;
		
		[System.NonSerialized]
		public Transform Content_T;
		
		[System.NonSerialized]
		public Transform Backing_T;
		
		[System.NonSerialized]
		public Transform FishNameBG_T;
		
		[System.NonSerialized]
		public Transform FishName_T;
		
		[System.NonSerialized]
		public Transform WoodDetail_T;
		[System.NonSerialized]
		public Transform WoodDetail2_T;
		[System.NonSerialized]
		public Transform WoodDetail3_T;
		[System.NonSerialized]
		public Transform WoodDetail4_T;
		[System.NonSerialized]
		public Transform FishAnimContainer_T;
		
		[System.NonSerialized]
		public Transform FishSprite_T;
		
		[System.NonSerialized]
		public Transform LightBurst_T;
		[System.NonSerialized]
		public Transform FishDetailsBG_T;
		
		[System.NonSerialized]
		public Transform FishWeightLabel_T;
		
		[System.NonSerialized]
		public Transform WeightIcon_T;
		
		[System.NonSerialized]
		public Transform FishLengthLabel_T;
		
		[System.NonSerialized]
		public Transform LengthIcon_T;
		
		[System.NonSerialized]
		public Transform TotalSizeBG_T;
		
		[System.NonSerialized]
		public Transform StatsBG_T;
		
		[System.NonSerialized]
		public Transform TotalSizeLabel_T;
		
		[System.NonSerialized]
		public Transform NewBestLabel_T;
		
		[System.NonSerialized]
		public Transform ButtonBin_T;
		
		[System.NonSerialized]
		public Transform ShareButton_T;
		
		[System.NonSerialized]
		public Transform ShareButtonLabel_T;
		
		[System.NonSerialized]
		public Transform Icon_T;
		
		[System.NonSerialized]
		public Transform LeaderBoardButton_T;
		
		[System.NonSerialized]
		public Transform OkayButton_T;
		
		[System.NonSerialized]
		public Transform OkButtonLabel_T;
		
		[System.NonSerialized]
		public Transform HookContainer_T;
		[System.NonSerialized]
		public Transform Hook_T;
		
		[System.NonSerialized]
		public Transform Line_T;
		
		[System.NonSerialized]
		public Transform FishScoreBar_T;
		
		[System.NonSerialized]
		public Transform WeightBarVal_T;
		
		[System.NonSerialized]
		public Transform LengthBarVal_T;
		
		[System.NonSerialized]
		public Transform RarityBarVal_T;
		
		[System.NonSerialized]
		public UIGrid ButtonBin_UIGrid;
		[System.NonSerialized]
		public UILabel FishName_UILabel;
		[System.NonSerialized]
		public UILabel FishWeightLabel_UILabel;
		[System.NonSerialized]
		public UILabel FishLengthLabel_UILabel;
		[System.NonSerialized]
		public UILabel TotalSizeLabel_UILabel;
		[System.NonSerialized]
		public UILabel NewBestLabel_UILabel;
		[System.NonSerialized]
		public UILabel ShareButtonLabel_UILabel;
		[System.NonSerialized]
		public UILabel OkButtonLabel_UILabel;
		[System.NonSerialized]
		public UIPanel PopupCaughtAFish_UIPanel;
		[System.NonSerialized]
		public UISlider FishScoreBar_UISlider;
		[System.NonSerialized]
		public UISprite Overlay_UISprite;
		[System.NonSerialized]
		public UISprite Backing_UISprite;
		[System.NonSerialized]
		public UISprite FishNameBG_UISprite;
		[System.NonSerialized]
		public UISprite WoodDetail_UISprite;
		[System.NonSerialized]
		public UISprite WoodDetail2_UISprite;
		[System.NonSerialized]
		public UISprite WoodDetail3_UISprite;
		[System.NonSerialized]
		public UISprite WoodDetail4_UISprite;
		[System.NonSerialized]
		public UISprite FishSprite_UISprite;
		[System.NonSerialized]
		public UISprite LightBurst_UISprite;
		[System.NonSerialized]
		public UISprite FishDetailsBG_UISprite;
		[System.NonSerialized]
		public UISprite WeightIcon_UISprite;
		[System.NonSerialized]
		public UISprite LengthIcon_UISprite;
		[System.NonSerialized]
		public UISprite TotalSizeBG_UISprite;
		[System.NonSerialized]
		public UISprite StatsBG_UISprite;
		[System.NonSerialized]
		public UISprite ShareButton_UISprite;
		[System.NonSerialized]
		public UISprite Icon_UISprite;
		[System.NonSerialized]
		public UISprite LeaderBoardButton_UISprite;
		[System.NonSerialized]
		public UISprite OkayButton_UISprite;
		[System.NonSerialized]
		public UISprite Hook_UISprite;
		[System.NonSerialized]
		public UISprite Line_UISprite;
		[System.NonSerialized]
		public UISprite FishScoreBar_UISprite;
		[System.NonSerialized]
		public UISprite WeightBarVal_UISprite;
		[System.NonSerialized]
		public UISprite LengthBarVal_UISprite;
		[System.NonSerialized]
		public UISprite RarityBarVal_UISprite;
		
		[System.NonSerialized]
		public UITinyAnimator FishSprite_UITinyAnimator;
		/// <summary>
		/// Fish from the current request; set in SetContent and read by TransInCR for its rarity.
		/// </summary>
		FishInstance _fishInstance;
		/// <summary>
		/// Pairs of fish definition id and animation clip, set in the inspector and copied into
		/// _fishAnimationLookup in Awake.
		/// </summary>
		public FishAnimLookup[]  fishAnimations;
		/// <summary>
		/// Indexed by SetContent with the fish's defId, which throws KeyNotFoundException for an id
		/// that has no entry.
		/// </summary>
		Dictionary<int, UITinyAnimClip>  _fishAnimationLookup;
		
		/// <summary>
		/// Static, so all instances share it: true from SetContent until Cleanup, and NewBestCR
		/// keeps pulsing while it stays true.
		/// </summary>
		public static bool admiringCatch = false;
		
		/// <summary>
		/// Whether this catch beats the angler's record; decided in SetContent and used at the end
		/// of TransInCR for the sound and the new-best label.
		/// </summary>
		bool _newBest;
		
		/// <summary>
		/// Seconds for the light burst fade and for each pause between fill phases.
		/// </summary>
		const float POP_TIME = 0.3f;
		/// <summary>
		/// Seconds the hook takes to drop from _hookOut to the origin.
		/// </summary>
		const float HOOK_TIME = 0.6f;
		/// <summary>
		/// Shares of the maximum score covered by the weight, length and rarity segments; they sum
		/// to score divided by max score, which is where the bar ends.
		/// </summary>
		float _weightPercent, _lengthPercent, _rarityPercent;
		float _weight, _length;
		int _score;
		/// <summary>
		/// Local start of the hook container before it drops; the next three are the content
		/// panel's resting, entry and exit local positions.
		/// </summary>
		Vector3 _hookOut = new Vector3(0, 463);
		Vector3 _contentInPos = new Vector3(0, 33);
		Vector3 _contentTransInPos = new Vector3(0, -244);
		Vector3 _contentTransOutPos = new Vector3(0, 322);

		/// <summary>
		/// Runs once per object. DicAll gathers the popup's components into a name-keyed
		/// dictionary, and each SetField call picks one entry out of it.
		/// </summary>
		public void Awake()
		{
			Dictionary<string, Component>	widgets;
			InstaFinderUtils.DicAll(gameObject, out widgets);
			
			ShareButton_BoxCollider2D = InstaFinderUtils.SetField<BoxCollider2D>("PopupCaughtAFish", "ShareButton_BoxCollider2D", widgets);
			LeaderBoardButton_BoxCollider2D = InstaFinderUtils.SetField<BoxCollider2D>("PopupCaughtAFish", "LeaderBoardButton_BoxCollider2D", widgets);
			OkayButton_BoxCollider2D = InstaFinderUtils.SetField<BoxCollider2D>("PopupCaughtAFish", "OkayButton_BoxCollider2D", widgets);
			PopupCaughtAFish_PopupCaughtAFish = InstaFinderUtils.SetField<PopupCaughtAFish>("PopupCaughtAFish", "PopupCaughtAFish_PopupCaughtAFish", widgets);
			ShareButton_TinyButton = InstaFinderUtils.SetField<TinyButton>("PopupCaughtAFish", "ShareButton_TinyButton", widgets);
			LeaderBoardButton_TinyButton = InstaFinderUtils.SetField<TinyButton>("PopupCaughtAFish", "LeaderBoardButton_TinyButton", widgets);
			OkayButton_TinyButton = InstaFinderUtils.SetField<TinyButton>("PopupCaughtAFish", "OkayButton_TinyButton", widgets);
			FishName_TinyLabel = InstaFinderUtils.SetField<TinyLabel>("PopupCaughtAFish", "FishName_TinyLabel", widgets);
			FishWeightLabel_TinyLabel = InstaFinderUtils.SetField<TinyLabel>("PopupCaughtAFish", "FishWeightLabel_TinyLabel", widgets);
			FishLengthLabel_TinyLabel = InstaFinderUtils.SetField<TinyLabel>("PopupCaughtAFish", "FishLengthLabel_TinyLabel", widgets);
			TotalSizeLabel_TinyLabel = InstaFinderUtils.SetField<TinyLabel>("PopupCaughtAFish", "TotalSizeLabel_TinyLabel", widgets);
			NewBestLabel_TinyLabel = InstaFinderUtils.SetField<TinyLabel>("PopupCaughtAFish", "NewBestLabel_TinyLabel", widgets);
			ShareButtonLabel_TinyLabel = InstaFinderUtils.SetField<TinyLabel>("PopupCaughtAFish", "ShareButtonLabel_TinyLabel", widgets);
			OkButtonLabel_TinyLabel = InstaFinderUtils.SetField<TinyLabel>("PopupCaughtAFish", "OkButtonLabel_TinyLabel", widgets);
			LightBurst_TinyUIAnim = InstaFinderUtils.SetField<TinyUIAnim>("PopupCaughtAFish", "LightBurst_TinyUIAnim", widgets);
			FishNameBG_TrailEmitter = InstaFinderUtils.SetField<TrailEmitter>("PopupCaughtAFish", "FishNameBG_TrailEmitter", widgets);
			FishDetailsBG_TrailEmitter = InstaFinderUtils.SetField<TrailEmitter>("PopupCaughtAFish", "FishDetailsBG_TrailEmitter", widgets);
			PopupCaughtAFish_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "PopupCaughtAFish_T", widgets);
			Overlay_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "Overlay_T", widgets);
			Content_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "Content_T", widgets);
			Backing_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "Backing_T", widgets);
			FishNameBG_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "FishNameBG_T", widgets);
			FishName_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "FishName_T", widgets);
			WoodDetail_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "WoodDetail_T", widgets);
			WoodDetail2_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "WoodDetail2_T", widgets);
			WoodDetail3_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "WoodDetail3_T", widgets);
			WoodDetail4_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "WoodDetail4_T", widgets);
			FishAnimContainer_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "FishAnimContainer_T", widgets);
			FishSprite_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "FishSprite_T", widgets);
			LightBurst_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "LightBurst_T", widgets);
			FishDetailsBG_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "FishDetailsBG_T", widgets);
			FishWeightLabel_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "FishWeightLabel_T", widgets);
			WeightIcon_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "WeightIcon_T", widgets);
			FishLengthLabel_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "FishLengthLabel_T", widgets);
			LengthIcon_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "LengthIcon_T", widgets);
			TotalSizeBG_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "TotalSizeBG_T", widgets);
			StatsBG_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "StatsBG_T", widgets);
			TotalSizeLabel_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "TotalSizeLabel_T", widgets);
			NewBestLabel_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "NewBestLabel_T", widgets);
			ButtonBin_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "ButtonBin_T", widgets);
			ShareButton_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "ShareButton_T", widgets);
			ShareButtonLabel_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "ShareButtonLabel_T", widgets);
			Icon_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "Icon_T", widgets);
			LeaderBoardButton_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "LeaderBoardButton_T", widgets);
			OkayButton_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "OkayButton_T", widgets);
			OkButtonLabel_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "OkButtonLabel_T", widgets);
			HookContainer_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "HookContainer_T", widgets);
			Hook_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "Hook_T", widgets);
			Line_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "Line_T", widgets);
			FishScoreBar_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "FishScoreBar_T", widgets);
			WeightBarVal_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "WeightBarVal_T", widgets);
			LengthBarVal_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "LengthBarVal_T", widgets);
			RarityBarVal_T = InstaFinderUtils.SetField<Transform>("PopupCaughtAFish", "RarityBarVal_T", widgets);
			ButtonBin_UIGrid = InstaFinderUtils.SetField<UIGrid>("PopupCaughtAFish", "ButtonBin_UIGrid", widgets);
			FishName_UILabel = InstaFinderUtils.SetField<UILabel>("PopupCaughtAFish", "FishName_UILabel", widgets);
			FishWeightLabel_UILabel = InstaFinderUtils.SetField<UILabel>("PopupCaughtAFish", "FishWeightLabel_UILabel", widgets);
			FishLengthLabel_UILabel = InstaFinderUtils.SetField<UILabel>("PopupCaughtAFish", "FishLengthLabel_UILabel", widgets);
			TotalSizeLabel_UILabel = InstaFinderUtils.SetField<UILabel>("PopupCaughtAFish", "TotalSizeLabel_UILabel", widgets);
			NewBestLabel_UILabel = InstaFinderUtils.SetField<UILabel>("PopupCaughtAFish", "NewBestLabel_UILabel", widgets);
			ShareButtonLabel_UILabel = InstaFinderUtils.SetField<UILabel>("PopupCaughtAFish", "ShareButtonLabel_UILabel", widgets);
			OkButtonLabel_UILabel = InstaFinderUtils.SetField<UILabel>("PopupCaughtAFish", "OkButtonLabel_UILabel", widgets);
			PopupCaughtAFish_UIPanel = InstaFinderUtils.SetField<UIPanel>("PopupCaughtAFish", "PopupCaughtAFish_UIPanel", widgets);
			FishScoreBar_UISlider = InstaFinderUtils.SetField<UISlider>("PopupCaughtAFish", "FishScoreBar_UISlider", widgets);
			Overlay_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "Overlay_UISprite", widgets);
			Backing_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "Backing_UISprite", widgets);
			FishNameBG_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "FishNameBG_UISprite", widgets);
			WoodDetail_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "WoodDetail_UISprite", widgets);
			WoodDetail2_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "WoodDetail2_UISprite", widgets);
			WoodDetail3_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "WoodDetail3_UISprite", widgets);
			WoodDetail4_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "WoodDetail4_UISprite", widgets);
			FishSprite_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "FishSprite_UISprite", widgets);
			LightBurst_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "LightBurst_UISprite", widgets);
			FishDetailsBG_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "FishDetailsBG_UISprite", widgets);
			WeightIcon_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "WeightIcon_UISprite", widgets);
			LengthIcon_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "LengthIcon_UISprite", widgets);
			TotalSizeBG_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "TotalSizeBG_UISprite", widgets);
			StatsBG_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "StatsBG_UISprite", widgets);
			ShareButton_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "ShareButton_UISprite", widgets);
			Icon_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "Icon_UISprite", widgets);
			LeaderBoardButton_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "LeaderBoardButton_UISprite", widgets);
			OkayButton_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "OkayButton_UISprite", widgets);
			Hook_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "Hook_UISprite", widgets);
			Line_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "Line_UISprite", widgets);
			FishScoreBar_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "FishScoreBar_UISprite", widgets);
			WeightBarVal_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "WeightBarVal_UISprite", widgets);
			LengthBarVal_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "LengthBarVal_UISprite", widgets);
			RarityBarVal_UISprite = InstaFinderUtils.SetField<UISprite>("PopupCaughtAFish", "RarityBarVal_UISprite", widgets);
			FishSprite_UITinyAnimator = InstaFinderUtils.SetField<UITinyAnimator>("PopupCaughtAFish", "FishSprite_UITinyAnimator", widgets);
			
			// Exit is the Okay action only until a caught-fish SetContent replaces it with a
			// lambda that calls CaughtFishPopupCallback and Close.
			OkayButton_TinyButton.clickCallback = Exit;
			
			ShareButton_TinyButton.clickCallback = ShareToSocial;
			
			// With these set, the None checks in TransInCR and TransOutCR pass and their
			// animations run.
			transInPos = UIPosition.BottomCenter;
			
			transOutPos = UIPosition.TopCenter;
			
			_fishAnimationLookup = new Dictionary<int, UITinyAnimClip>();
			
			// Dictionary.Add throws ArgumentException when two entries share an id, so each id may
			// appear only once in fishAnimations.
			for( int i = 0; i < fishAnimations.Length; ++i )
			{
				FishAnimLookup lookup = fishAnimations[i];
				
				_fishAnimationLookup.Add( lookup.id, lookup.clip );
			}
		}
		/// <summary>
		/// Only a UICaughtAFishRequest has any effect; any other request leaves the previous fish
		/// and labels in place. It loads the fish, resets labels and bars to zero for TransInCR to
		/// count up from, and rewires both buttons.
		/// </summary>
		public override void SetContent(UIRequest request)
		{
			if(request is UICaughtAFishRequest)
			{	
				// Turned back on because ShareToSocial deactivates both before closing.
				ButtonBin_T.SetActive( true );
				Backing_T.SetActive( true );

				_fishInstance = (request as UICaughtAFishRequest).caught;
				FishName_UILabel.text 		= _fishInstance.LocalizedName;
				FishSprite_UISprite.spriteName 		= _fishInstance.Def.IconName;

				FishSprite_UITinyAnimator.clip = _fishAnimationLookup[_fishInstance.defId];
				FishSprite_UITinyAnimator.Play(false);
				
				_weight = _fishInstance.Weight;
				_length = _fishInstance.Length;
				
				_score = _fishInstance.CalculateScore();
				
				int maxScore = _fishInstance.CalculateMaxScore();
				
				// _weight is a float, so this is float division. Example: weight 4, length 6,
				// score 15, max 20 gives segments 0.2, 0.3 and (15 - 10) / 20 = 0.25, so the bar
				// ends at 0.75.
				_weightPercent = _weight/maxScore;
				_lengthPercent = _length/maxScore;
				_rarityPercent = (_score - (_weight + _length))/maxScore;
				
				// Starting values that TransInCR counts up from.
				FishWeightLabel_UILabel.text = "0.0";
				FishLengthLabel_UILabel.text = "0.0";
				TotalSizeLabel_UILabel.text = "0";
				WeightBarVal_UISprite.fillAmount = 0;
				LengthBarVal_UISprite.fillAmount = 0;
				RarityBarVal_UISprite.fillAmount = 0;
				
				// Raised here and lowered in Cleanup; NewBestCR's loop runs while it is true.
				admiringCatch = true;
				// Both buttons report the popup as done to FishingManager before closing; the
				// leaderboard button also opens the leaderboard.
				LeaderBoardButton_TinyButton.clickCallback = () => {
					FishingManager.CaughtFishPopupCallback();
					FishingManager.ShowLeaderBoard();
					Close();
				};
				
				OkayButton_TinyButton.clickCallback = () => {
					FishingManager.CaughtFishPopupCallback();
					Close();
				};
				
				// Reset here because NewBestCR leaves the label WaterBlue after a previous catch.
				NewBestLabel_TinyLabel.Color = UILabelColorType.White;
				
				// Computed before the transition so TransInCR can read it at the end of its count.
				_newBest = FishingManager.anglerData.IsNewBest(_fishInstance);
			
				FishingManager.popupCaughtAFish = this;	
			}
		}
		/// <summary>
		/// Each pass starts the new-best tint in parallel and waits on the total tint, which has
		/// the same duration and curve, so both labels move in step. Once Cleanup clears
		/// admiringCatch, the loop ends after the pass in progress.
		/// </summary>
		IEnumerator NewBestCR()
		{
			TotalSizeLabel_TinyLabel.Color = UILabelColorType.WaterBlue;
			NewBestLabel_TinyLabel.Color = UILabelColorType.WaterBlue;
			
			// Read after the WaterBlue assignment and used as the start colour of every pulse.
			Color startColor = TotalSizeLabel_UILabel.color;
			// Both TinyLabel components stay disabled for the whole loop; after it they get
			// WaterBlue again and are re-enabled.
			TotalSizeLabel_TinyLabel.enabled = false;
			NewBestLabel_TinyLabel.enabled = false;
			while(admiringCatch)
			{
				Game.StartCR(Coroutines.Tint(NewBestLabel_UILabel, startColor, Color.white, newBestPulseRate, Game.Def.curves.smoothParabola));
				yield return Coroutines.Tint(TotalSizeLabel_UILabel, startColor, Color.white, newBestPulseRate, Game.Def.curves.smoothParabola);
			}
			
			TotalSizeLabel_TinyLabel.Color = UILabelColorType.WaterBlue;
			NewBestLabel_TinyLabel.Color = UILabelColorType.WaterBlue;
			
			TotalSizeLabel_TinyLabel.enabled = true;
			NewBestLabel_TinyLabel.enabled = true;
		}
		/// <summary>
		/// Hides the buttons, backing and top info bar. After a 0.01-second delay it closes this
		/// popup, opens the share popup with CaughtFishPopupCallback as its callback, and shows the
		/// top info bar again. The buttons and backing stay hidden until the next SetContent
		/// reactivates them.
		/// </summary>
		public void ShareToSocial()
		{
			ButtonBin_T.SetActive( false );
			Backing_T.SetActive( false );
			CmpTopInfo.instance.SetActive( false );
			Game.DelayedFunction(()=>{
				Close();
				
				UI.ShowSocialScreenSharePopup( FishingManager.CaughtFishPopupCallback );
				
				CmpTopInfo.instance.SetActive( true );
			}, 0.01f);
		}
		/// <summary>
		/// Closes, then shows the three HUD element flags combined with bitwise OR in one call,
		/// then runs FishingManager.TakeStock.
		/// </summary>
		public void Exit()
		{
			Close();
			
			ScreenHUD.instance.ShowElementBits(ScreenHUD.HUDElementType.FishingRodControls
			                                             |ScreenHUD.HUDElementType.FishingControl
			                                             |ScreenHUD.HUDElementType.FishingHUDButtons );
			
			FishingManager.TakeStock();
		}
		/// <summary>
		/// Lowering the shared flag before the base cleanup ends NewBestCR's pulse loop.
		/// </summary>
		public override void Cleanup()
		{
			admiringCatch = false;
			
			base.Cleanup();
		}
		public override void Init ()
		{
			base.Init();
		}
		/// <summary>
		/// The steps run in order: hook drop, content slide, name and sprite pop with a light
		/// burst, then the weight, length and rarity fill phases. Each phase ends with exact label
		/// values, a pop and a POP_TIME pause. When transInPos is None the whole sequence is
		/// skipped and the labels keep SetContent's zeros.
		/// </summary>
		public override IEnumerator TransInCR()
		{
			if(transInPos != UIPosition.None)
			{
				// The panel starts at the lower entry position, and the labels and burst are
				// hidden so they can appear phase by phase.
				Content_T.transform.localPosition = _contentTransInPos;
				
				FishWeightLabel_T.SetActive( false );
				FishLengthLabel_T.SetActive( false );
				TotalSizeLabel_T.SetActive( false );
				NewBestLabel_T.SetActive( false );
				LightBurst_T.SetActive( false );
				
				// Not awaited, so the overlay fades to 0.75 over windowTransSpeed while the hook
				// moves.
				StartCoroutine(Coroutines.Fade(Overlay_UISprite, 0.0f, 0.75f, windowTransSpeed));
				
				// Awaited, so the content slide begins only after the hook reaches the origin 0.6
				// seconds later.
				yield return StartCoroutine(Coroutines.Move(HookContainer_T.transform, _hookOut, Vector3.zero, HOOK_TIME));
				
				// Moves to the resting position along the hugeOverShoot curve over
				// windowTransSpeed.
				yield return StartCoroutine(Coroutines.Move(Content_T.transform, _contentTransInPos, _contentInPos, windowTransSpeed, Game.Def.curves.hugeOverShoot));
				
				FishName_T.Pop(0.1f, 0.1f);
				FishSprite_T.Pop(0.1f, 0.1f);
				
				LightBurst_T.SetActive( true );
				
				StartCoroutine(Coroutines.Fade(LightBurst_UISprite, 0, 1, POP_TIME));
				
				yield return new WaitForSeconds(POP_TIME);
				
				// totalPercent tracks the filled end of the bar across all three phases;
				// curPercent is reset to zero before each later phase.
				float totalPercent = 0;
				float curPercent = 0;
					
				FishWeightLabel_T.SetActive( true );
				TotalSizeLabel_T.SetActive( true );
				
				// The last frame can carry curPercent past _weightPercent by one step, and a zero
				// weight share skips the loop. With 0.2 at 0.66 per second this takes about 0.3
				// seconds; the labels show _weight times curPercent until the exact weight is
				// written after the loop.
				while(curPercent < _weightPercent)
				{
					curPercent += Game.dt * scoreFillRate;
					
					// totalPercent keeps the overall bar position across phases, while
					// curPercent measures progress within the current phase only.
					totalPercent = curPercent;
					
					WeightBarVal_UISprite.fillAmount = curPercent;
					
					float total = _weight * curPercent;
					
					FishWeightLabel_UILabel.text = total.ToString("0.0");
				
					TotalSizeLabel_UILabel.text =  total.ToString("0");
					
					yield return null;
				}
			
				// Exact values replace whatever the last frame of the loop left.
				FishWeightLabel_UILabel.text = _weight.ToString("0.0");
				TotalSizeLabel_UILabel.text = _weight.ToString("0");
				// curPercent is reset so the next phase counts its own progress from zero.
				curPercent = 0;
			
				// The weight label and light burst pop together to close the phase.
				FishWeightLabel_T.Pop(0.1f, 0.1f);	
				LightBurst_T.Pop(0.1f, 0.1f);	
				
				yield return new WaitForSeconds(POP_TIME);
				
				FishLengthLabel_T.SetActive( true );
				
				
				// totalPercent carries on from the weight phase, so the length bar fills from
				// where the weight bar stopped, and its fillAmount is the running total rather
				// than the length share alone.
				while(totalPercent < _weightPercent + _lengthPercent)
				{
					// Both counters advance by the same step; the length sprite's fillAmount is
					// totalPercent, so in the example it grows from about 0.2 to 0.5.
					curPercent += Game.dt * scoreFillRate;
					
					totalPercent += Game.dt* scoreFillRate;
						
					// curPercent restarts at zero for this phase, but it is multiplied by the raw
					// length while the loop stops on the summed percentages. The length label
					// therefore reads _length times the fraction reached, not the final length,
					// until it is overwritten after the loop.
					float total = (_weight + _length * curPercent);
					LengthBarVal_UISprite.fillAmount = totalPercent;
					
					FishLengthLabel_UILabel.text = (_length * curPercent).ToString("0.0");
			
					TotalSizeLabel_UILabel.text =  total.ToString("0");
						
					yield return null;
				}
				
				// Both labels are rewritten with exact values, and the total becomes length plus
				// weight, 10 in the example.
				FishLengthLabel_UILabel.text= _length.ToString("0.0");
				FishWeightLabel_UILabel.text = _weight.ToString("0.0");
				TotalSizeLabel_UILabel.text = (_length + _weight).ToString("0");
				curPercent = 0;
				
				FishLengthLabel_T.Pop(0.1f, 0.1f);
				LightBurst_T.Pop(0.1f, 0.1f);	
				
				yield return new WaitForSeconds(POP_TIME);
				
				// VeryCommon fish skip the rarity fill, but the total still jumps to _score below.
				// Other rarities tint the segment with their rarity colour before it fills.
				if (_fishInstance.Def.ItemDef.rarity != ItemRarity.VeryCommon)
				{
					RarityBarVal_UISprite.color = _fishInstance.Def.ItemDef.rarity.GetRarityColor();
					
					while(totalPercent < _weightPercent + _lengthPercent + _rarityPercent)
					{
						curPercent += Game.dt * scoreFillRate;
					
						totalPercent += Game.dt* scoreFillRate;
							
						RarityBarVal_UISprite.fillAmount = totalPercent;
						
						// Adds curPercent times the rarity points to weight plus length; in the
						// example this starts at 10, and the loop ends when totalPercent reaches
						// 0.75.
						TotalSizeLabel_UILabel.text = (_length + _weight + ((_score - (_length + _weight))*curPercent)).ToString("0");
							
						yield return null;
					}
				}
				
				// Written for every fish, so the shown total ends on the score whether or not the
				// rarity phase ran.
				TotalSizeLabel_UILabel.text = _score.ToString("0");
				
				TotalSizeLabel_T.Pop(0.1f, 0.1f);	
				
				LightBurst_T.Pop(0.1f, 0.1f);	
				
				// The sound depends on _newBest. The label is shown only for a new best, and only
				// then is NewBestCR started through Game.StartCR.
				Audio.PlaySound( _newBest? SoundFXType.SFX_INT_FISHFINDER_RECORDNEW:SoundFXType.SFX_INT_FISHFINDER_RECORDNONE );
				
				NewBestLabel_T.SetActive(_newBest);
				
				if(_newBest)
				{
					NewBestLabel_T.Pop(0.1f, 0.1f);
					Game.StartCR(NewBestCR());
				}
			}
			
			yield return null;
		}
		/// <summary>
		/// The overlay fades from 0.75 and the light burst from 1 to zero alongside the awaited
		/// content slide from its current spot to the exit position along the transIn curve.
		/// SetFishControl(Leave) runs whether or not the animation ran.
		/// </summary>
		public override IEnumerator TransOutCR()
		{
			if(transOutPos != UIPosition.None)
			{	
				StartCoroutine(Coroutines.Fade(Overlay_UISprite, 0.75f, 0, windowTransSpeed));
				StartCoroutine(Coroutines.Fade(LightBurst_UISprite, 1, 0, windowTransSpeed));
			
					yield return StartCoroutine(Coroutines.Move(Content_T.transform, Content_T.transform.localPosition, _contentTransOutPos, windowTransSpeed, Game.Def.curves.transIn ));
			}
				
			ScreenHUD.instance.SetFishControl( FishControlState.Leave );
			
			yield return null;
		}
	}
}
