/*
 * Shows the player's achievements as a deck of cards, browsed one at a time, with a slider for
 * position and a speech-bubble clip for messages. Two card clips take turns: each move flips
 * m_currentCard, plays the deck clip's swap animation and fills the newly current card through
 * ChangeCard, so the outgoing card keeps its old content while it animates away. Moves come from
 * the arrow buttons or from swipes read from InputManager's three touch events. m_noSwipe is set
 * when a card is turned and cleared by OnChangeFinished, which the card and deck animations call
 * by name when they end.
 */
using UnityEngine;
using System.Collections.Generic;

using pumpkin.swf;
using pumpkin.text;
using pumpkin.display;

using pumpkin.events;

public class CollectionGUI : GUIScreen
{
	//keru
	private bool m_keruShown;
	/// <summary>
	/// Both bubble flags make the Hide methods play a closing animation only after the matching
	/// Show, so a button press with no bubble open changes nothing.
	/// </summary>
	private bool m_keruinfoShown;
	
	/// <summary>
	/// Screen position and time of the touch-down that may become a swipe; set by OnTouchDown and
	/// read by OnTouch and OnTouchUp.
	/// </summary>
	private Vector2 m_swipeStartPos;
	private float m_swipeStartTime;
	/// <summary>
	/// Armed by a touch-down of finger 0 and cleared once a swipe fires or the finger lifts, so one
	/// gesture moves at most one card.
	/// </summary>
	private bool m_canSwipe;
	/// <summary>
	/// True from turning a card until the reveal or zoom-out animation reports back through
	/// OnChangeFinished; while true, touches start no swipe.
	/// </summary>
	private bool m_noSwipe;
	
	private List<Achievement> m_achievementsList;
	
	/// <summary>
	/// Index into m_achievementsList of the card on show; GoToLeft and GoToRight keep it between 0
	/// and m_achievementsNumber - 1.
	/// </summary>
	private int m_currentAchievement = 0;
	/// <summary>
	/// Which of the two card clips, 1 or 2, holds the current achievement; it starts at 1 and each
	/// move swaps it.
	/// </summary>
	private int m_currentCard = 1;
	
	/// <summary>
	/// Replaced in Start by the count of the copied list.
	/// </summary>
	private int m_achievementsNumber = 30;
	
	// BUTTONS

	// MAIN
	private ButtonDefinition m_main;

	// QUIT
	private ButtonDefinition m_quitButton;
	
	// BACK
	private ButtonDefinition m_backButton;
	
	// BACK
	private ButtonDefinition m_backButton02;
	
	// TURN
	private ButtonDefinition m_turnButton01;
	
	// TURN
	private ButtonDefinition m_turnButton02;
	
	// RIGHT
	private ButtonDefinition m_rightButton;
	
	// LEFT
	private ButtonDefinition m_leftButton;
	
	// SLIDER
	private ButtonDefinition m_slider;
	
	// KERU
	private ButtonDefinition m_kerubim;

	// CARDS
	private ButtonDefinition m_cards;
	
	// CARD 1
	private ButtonDefinition m_card1;
	
	// CARD 2
	private ButtonDefinition m_card2;	
	
	///////////////////////////////////////////
	// PROPERTIES
	///////////////////////////////////////////
	protected override string ClipUrl
	{
		get { return "Art/GUI/Collection.swf:CollectionScreen"; }
	}
		
	///////////////////////////////////////////
	// Start
	///////////////////////////////////////////
	public override void Start()
	{
		base.Start();
		
		// Copies the manager's achievements into a new list, so a later change in the length of
		// the manager's collection does not shift the indexes used here.
		m_achievementsList = new List<Achievement>(AchievementsManager.Instance.AchievementsList);
		
		m_achievementsNumber = m_achievementsList.Count;
		
		m_main = new ButtonDefinition(m_rootView);
		AddComponent(m_main);
		// Plays the screen's opening animation up to frame 20; the quit button runs it back to
		// frame 1 before leaving.
		m_main.ReachFrame(20);
		
		m_quitButton = new ButtonDefinition(m_rootView.GetClip("quit"));
		AddComponent(m_quitButton);
		
		m_kerubim = new ButtonDefinition(m_rootView.GetClip("keru"));
		AddComponent(m_kerubim);
		
		// card1 and card2 each have their own back and locks clips, so each gets its own button;
		// the handler treats each pair alike.
		m_backButton = new ButtonDefinition(m_rootView.GetClip("cards").GetClip("card1").GetClip("back"));
		AddComponent(m_backButton);
		
		m_backButton02 = new ButtonDefinition(m_rootView.GetClip("cards").GetClip("card2").GetClip("back"));
		AddComponent(m_backButton02);
		
		m_leftButton = new ButtonDefinition(m_rootView.GetClip("buttonLeft"));
		AddComponent(m_leftButton);
		
		m_rightButton = new ButtonDefinition(m_rootView.GetClip("buttonRight"));
		AddComponent(m_rightButton);
		
		m_slider = new ButtonDefinition(m_rootView.GetClip("slider"));
		AddComponent(m_slider);
		
		m_cards = new ButtonDefinition(m_rootView.GetClip("cards"));
		AddComponent(m_cards);
		
		m_card1 = new ButtonDefinition(m_rootView.GetClip("cards").GetClip("card1"));
		AddComponent(m_card1);
		
		m_card2 = new ButtonDefinition(m_rootView.GetClip("cards").GetClip("card2"));
		AddComponent(m_card2);
		
		// The locks clip on each card doubles as the turn button; ChangeCard and UnlockCard also
		// set its frame to show the achievement's status.
		m_turnButton01 = new ButtonDefinition(m_rootView.GetClip("cards").GetClip("card1").GetClip("locks"));
		AddComponent(m_turnButton01);
		
		m_turnButton02 = new ButtonDefinition(m_rootView.GetClip("cards").GetClip("card2").GetClip("locks"));
		AddComponent(m_turnButton02);
		
		// The completion and gold texts are filled once here and are not refreshed while the
		// screen is open.
		TextField completionTF = m_rootView.GetClip("title").GetText("completion");
		completionTF.text = AchievementsManager.Instance.GetCompletion().ToString() + "%";
		
		TextField totalGoldTF = m_rootView.GetClip("totalGold").GetText("totalGold");
		totalGoldTF.text = StatsManager.Instance.GetTotalGold().ToString();
		
		// All buttons share OnButtonTouch, which tells them apart by reference.
		m_quitButton.OnTouch += OnButtonTouch;
		
		m_rightButton.OnTouch += OnButtonTouch;
		
		m_leftButton.OnTouch += OnButtonTouch;
		
		m_turnButton01.OnTouch += OnButtonTouch;
		
		m_turnButton02.OnTouch += OnButtonTouch;
		
		m_backButton.OnTouch += OnButtonTouch;
		
		m_backButton02.OnTouch += OnButtonTouch;
		
		m_kerubim.OnTouch += OnButtonTouch;
		
		// InputManager is a shared instance, so these three handlers are removed again in
		// GoBackToMainMenu.
		InputManager.Instance.TouchUp += OnTouchUp;
		
		InputManager.Instance.TouchDown += OnTouchDown;
		
		InputManager.Instance.Touch += OnTouch;
		
		// Jumps to the first achievement whose UnlockedStatus is 1, one that RotateCard would
		// unlock when turned, and announces it with the bubble; if none is found the deck stays on
		// the first card.
		for (int i = 0; i < m_achievementsList.Count; ++i)
		{
			if (m_achievementsList[i].UnlockedStatus == 1)
			{
				m_currentAchievement = i;
				ChangeSlider();
				ShowKeru(LocalizationManager.Instance.GetText("achievement.new"));
				break;
			}
		}

		// Fills card 1, the starting card; it runs after the loop, which may have changed
		// m_currentAchievement.
		ChangeCard();
	}

	///////////////////////////////////////////
	// Update
	///////////////////////////////////////////
	public override void Update()
	{
		base.Update();

		// Escape, which Unity also reports for the Android back key, leaves at once without the
		// closing animation the quit button plays.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GoBackToMainMenu();
		}
	}
	
	///////////////////////////////////////////
	// OnTouchDown
	///////////////////////////////////////////
	private void OnTouchDown(int num, Vector2 position, Vector2 screenPosition)
	{
		// Only finger 0 arms a swipe, and nothing arms while a card is turned or zoomed.
		if (m_noSwipe)
		{
			return;
		}
		
		if (num != 0)
		{
			return;
		}
		
		// Only the x of this start point is used later; vertical movement is ignored.
		m_swipeStartPos = screenPosition;
		m_canSwipe = true;
		m_swipeStartTime = Time.time;
	}
	
	///////////////////////////////////////////
	// OnTouchUp
	///////////////////////////////////////////
	private void OnTouchUp(int num, Vector2 position, Vector2 screenPosition)
	{		
		if (!m_canSwipe)
		{
			return;
		}
		
		if (m_noSwipe)
		{
			return;
		}
	
		// Cleared before the finger and time checks, so any release that reaches this point ends
		// the gesture, even one too slow to count.
		m_canSwipe = false;	
		
		if (num != 0)
		{
			return;
		}
	
		// Releases more than 0.5 s after touch-down count as drags and move nothing.
		if (Time.time > m_swipeStartTime + 0.5f)
		{
			return;
		}
		
		Vector2 endPos = screenPosition;
		
		// dif is positive when the finger moved toward smaller x. Example: start x 0.6, end x 0.4
		// gives dif 0.2, over the 0.1 threshold, sign +1, so GoToRight shows the next achievement;
		// the same distance the other way gives -0.2 and GoToLeft.
		float dif = m_swipeStartPos.x - endPos.x;
		
		// Screen positions run from 0 to 1, so the finger must move a tenth of the screen width. The
		// direction sets the move: moving right (negative dif) goes to the previous card.
		if (Mathf.Abs(dif) > 0.1f)
		{
			float sign = Mathf.Sign(dif);
	
			if (sign < 0.0f)
			{
				GoToLeft();
			}
			else
			{
				GoToRight();
			}
		}
	}
	
	///////////////////////////////////////////
	// OnTouch
	///////////////////////////////////////////
	private void OnTouch(int num, Vector2 position, Vector2 screenPosition)
	{		
		// Fires the move during the drag, so a swipe turns the card before the finger lifts; this
		// window is 0.75 s, longer than OnTouchUp's 0.5 s.
		if (!m_canSwipe)
		{
			return;
		}
		
		if (m_noSwipe)
		{
			return;
		}
		
		if (num != 0)
		{
			return;
		}

		if (Time.time > m_swipeStartTime + 0.75f)
		{
			return;
		}
		
		Vector2 endPos = screenPosition;
		
		float dif = m_swipeStartPos.x - endPos.x;
		
		if (Mathf.Abs(dif) > 0.1f)
		{
			float sign = Mathf.Sign(dif);
	
			if (sign < 0.0f)
			{
				GoToLeft();
			}
			else
			{
				GoToRight();
			}
			
			// Disarming here makes the later OnTouchUp return at its first check, so the same
			// gesture cannot move a second card.
			m_canSwipe = false;
		}
	}

	///////////////////////////////////////////
	// OnButtonTouch
	///////////////////////////////////////////
	private void OnButtonTouch(ButtonDefinition button)
	{
		// Any button press dismisses an open bubble first; touching the bubble clip itself matches
		// no branch below, so that is all it does.
		HideKeru();
		
		HideKeruInfo();
		
		if (button == m_quitButton)
		{
			// Runs the opening animation back to frame 1 and then calls GoBackToMainMenu by name
			// on this gameObject; the return skips every check below.
			m_main.ReachFrame(1, "GoBackToMainMenu", gameObject);
			
			return;
		}
		
		if (button == m_rightButton)
		{
			GoToRight();
			// Frames 1 to 11 are the arrow's press animation; it plays even when GoToRight stops
			// at the last card.
			m_rightButton.PlayBeetween(1, 11, false);
		}
		
		if (button == m_leftButton)
		{
			GoToLeft();
			m_leftButton.PlayBeetween(1, 11, false);
		}
		
		if (button == m_turnButton01)
		{
			// Both lock buttons act alike, since RotateCard works on whichever card m_currentCard
			// points to.
			RotateCard();
			return;
		}
		
		if (button == m_turnButton02)
		{
			RotateCard();
			return;
		}
		
		if (button == m_backButton)
		{
			ExitZoom();
		}
		
		if (button == m_backButton02)
		{
			ExitZoom();
		}
	}
	
	///////////////////////////////////////////
	// GoBackToMainMenu
	///////////////////////////////////////////
	private void GoBackToMainMenu()
	{
		AudioController.Play("Int_Ferme_Fenetre");
		
		GameManager.Instance.GameHandler.GoToMainMenu();
				
		// Removes the touch handlers added in Start, so swipes stop driving this screen once it
		// has been left.
		InputManager.Instance.TouchUp -= OnTouchUp;
		
		InputManager.Instance.TouchDown -= OnTouchDown;
		
		InputManager.Instance.Touch -= OnTouch;
	}
	
	///////////////////////////////////////////
	// GoToLeft
	///////////////////////////////////////////
	private void GoToLeft()
	{
		// Stops at the first card without sound or animation.
		if (m_currentAchievement == 0)
		{
			return;
		}	
		
		AudioController.Play("Int_Fleche_Gauche");
		
		--m_currentAchievement;
		
		// The incoming card is the other clip: with card 1 showing, card 2 becomes current and
		// frames 31 to 46 play; otherwise card 1 becomes current with frames 15 to 30. ChangeCard
		// runs after the swap so it fills the incoming card.
		if (m_currentCard == 1)
		{
			m_currentCard = 2;
			m_cards.PlayBeetween(31, 46, "OnChangeFinished", gameObject);
			ChangeCard();
		}
		else
		{
			m_currentCard = 1;
			m_cards.PlayBeetween(15, 30, "OnChangeFinished", gameObject);
			ChangeCard();
		}
		
		ChangeSlider();
	}
	
	///////////////////////////////////////////
	// GoToRight
	///////////////////////////////////////////
	private void GoToRight()
	{
		// Stops at the last index, m_achievementsNumber - 1.
		if (m_currentAchievement == m_achievementsNumber - 1)
		{
			return;
		}
		
		AudioController.Play("Int_Fleche_Droite");
		
		++m_currentAchievement;
		
		// Same swap as GoToLeft with the forward animations: card 1 to 2 plays frames 1 to 15,
		// card 2 to 1 plays frames 46 to 61.
		if (m_currentCard == 1)
		{
			m_currentCard = 2;
			m_cards.PlayBeetween(1, 15, "OnChangeFinished", gameObject);
			ChangeCard();
		}
		else
		{
			m_currentCard = 1;
			m_cards.PlayBeetween(46, 61, "OnChangeFinished", gameObject);
			ChangeCard();
		}
		
		ChangeSlider();
	}

	///////////////////////////////////////////
	// OnChangeFinished
	///////////////////////////////////////////
	private void OnChangeFinished()
	{
		// Called by name at the end of deck swap, reveal and zoom-out animations; only the last
		// two follow a RotateCard that set m_noSwipe.
		m_noSwipe = false;
	}	

	///////////////////////////////////////////
	// ChangeCard
	///////////////////////////////////////////
	private void ChangeCard()
	{
		// Fills the clip that m_currentCard points to; in GoToLeft and GoToRight it is called
		// after the swap, so that is the incoming card.
		ButtonDefinition currentCardDef = m_card1;
		
		if (m_currentCard == 2)
		{
			currentCardDef = m_card2;
		}
		
		Achievement currentAchievement = m_achievementsList[m_currentAchievement];
		
		// Status 2 uses frame 20; any other status uses frame 1.
		if (currentAchievement.UnlockedStatus == 2)
		{
			currentCardDef.GoToAndStop(20);
		}
		else
		{
			currentCardDef.GoToAndStop(1);
		}
		
		TextField labelTF = currentCardDef.Clip.GetClip("texts").GetClip("title").GetText("label");
		labelTF.text = currentAchievement.Title;
		
		TextField descTF = currentCardDef.Clip.GetClip("texts").GetClip("description").GetText("label");
		descTF.text = currentAchievement.Description;
		
		if (currentAchievement.ShowValue)
		{
			// Appends the stat's current value and a closing ")" to the description text.
			descTF.text += currentAchievement.Stat.Value + ")";
		}
		
		TextField cardNumberTF = currentCardDef.Clip.GetClip("texts").GetClip("cardNumber").GetText("label");
		// Shows a 1-based position: index 4 of 30 achievements reads "5/30". The same text goes
		// into the infos clip below.
		cardNumberTF.text = (m_currentAchievement + 1).ToString() + "/" + m_achievementsNumber.ToString();
		
		TextField cardNumberTF2 = currentCardDef.Clip.GetClip("infos").GetText("cardNumber");
		cardNumberTF2.text = (m_currentAchievement + 1).ToString() + "/" + m_achievementsNumber.ToString();
		
		MovieClip valueMC = currentCardDef.Clip.GetClip("value");
		valueMC.stop();
		// The value clip stops on the achievement's Value frame and the lock clip on
		// UnlockedStatus + 1, so statuses 0, 1 and 2 map to lock frames 1, 2 and 3.
		valueMC.setFrame(currentAchievement.Value);
		
		MovieClip locksMC = currentCardDef.Clip.GetClip("locks");
		locksMC.stop();
		locksMC.setFrame(currentAchievement.UnlockedStatus + 1);
		
		MovieClip dummyMC = currentCardDef.Clip.GetClip("dummy");
		// Clears the previous illustration first, since the same card clip is reused for every
		// achievement. The symbol is Illu plus the 1-based index padded to two digits: index 4
		// gives Illu05, index 11 gives Illu12.
		dummyMC.removeAllChildren();
		dummyMC.addChild(new MovieClip("Art/GUI/Illus.swf:Illu" + (m_currentAchievement + 1).ToString("00")));
	}
	
	///////////////////////////////////////////
	// RotateCard
	///////////////////////////////////////////
	private void RotateCard()
	{
		ButtonDefinition currentCardDef = m_card1;
		
		if (m_currentCard == 2)
		{
			currentCardDef = m_card2;
		}
		
		Achievement currentAchievement = m_achievementsList[m_currentAchievement];
		
		// Status 0 does nothing and leaves swiping enabled; statuses 1 and 2 block swipes until an
		// animation calls OnChangeFinished.
		if (currentAchievement.UnlockedStatus > 0)
		{
			m_noSwipe = true;
			
			// Status 1 is raised to 2 by UnlockCard; status 2 zooms in on frames 140 to 150 and
			// opens the info bubble, staying zoomed until a back button runs ExitZoom.
			if (currentAchievement.UnlockedStatus == 1)
			{
				UnlockCard(currentAchievement, currentCardDef);
			}
			else
			{
				AudioController.Play("Int_Zoom_In");
				currentCardDef.PlayBeetween(140, 150, false);
				ShowKeruInfo(currentAchievement.CardDescription);
			}
		}
	}

	///////////////////////////////////////////
	// UnlockCard
	///////////////////////////////////////////
	private void UnlockCard(Achievement achievement, ButtonDefinition card)
	{		
		// Sends the list index of the achievement, not a separate id.
		GameCenter.Instance.SendAchievementUnlockedEvent(m_currentAchievement);
		
		AudioController.Play("Int_Card_Reveal");
		
		// The status is set and saved before the reveal animation plays.
		achievement.UnlockedStatus = 2;
		AchievementsManager.Instance.SaveAchievementsProgression();
		
		// Frames 60 to 135 are the reveal; OnChangeFinished at its end re-enables swiping.
		card.PlayBeetween(60, 135, "OnChangeFinished", gameObject);
						
		MovieClip locksMC = card.Clip.GetClip("locks");
		locksMC.stop();
		// Frame 3 is the lock frame ChangeCard would pick for status 2, set here without refilling
		// the whole card.
		locksMC.setFrame(3);
	}
	
	///////////////////////////////////////////
	// ChangeSlider
	///////////////////////////////////////////
	private void ChangeSlider()
	{
		// Maps the index onto slider frames 0 to 100, rounding up: with 30 achievements, index 0
		// gives frame 0, index 10 gives 10/29*100 = 34.48 and frame 35, index 29 gives frame 100.
		// The float cast keeps the division from truncating to 0.
		float perc = ((float)m_currentAchievement / (m_achievementsNumber - 1)) * 100.0f;
		
		m_slider.ReachFrame(Mathf.CeilToInt(perc));
	}
	
	///////////////////////////////////////////
	// ExitZoom
	///////////////////////////////////////////
	private void ExitZoom()
	{
		AudioController.Play("Int_Zoom_Out");
		
		ButtonDefinition currentCardDef = m_card1;
		
		if (m_currentCard == 2)
		{
			currentCardDef = m_card2;
		}
		
		// Frames 150 to 160 undo the 140 to 150 zoom, and OnChangeFinished then re-enables
		// swiping.
		currentCardDef.PlayBeetween(150, 160, "OnChangeFinished", gameObject);
	}
	
	///////////////////////////////////////////
	// ShowKeru
	///////////////////////////////////////////
	private void ShowKeru(string text)
	{
		// The slider is hidden while a bubble shows; hiding the bubble shows it again.
		m_slider.Clip.alpha = 0.0f;
		// Frames 1 to 10 open the message bubble; the text goes into its frame clip.
		m_kerubim.PlayBeetween(1, 10, false);
		TextField keruText = m_kerubim.Clip.GetClip("frame").GetText("label");
	  	keruText.text = text;
		m_keruShown = true;
	}
	
	///////////////////////////////////////////
	// HideKeru
	///////////////////////////////////////////
	private void HideKeru()
	{
		if (m_keruShown)
		{
			// Frames 20 to 30 close the message bubble and the slider is shown again.
			m_kerubim.PlayBeetween(20, 30, false);
			m_slider.Clip.alpha = 1.0f;
			m_keruShown = false;
		}
	}
	
	///////////////////////////////////////////
	// ShowKeruInfo
	///////////////////////////////////////////
	private void ShowKeruInfo(string text)
	{
		m_slider.Clip.alpha = 0.0f;
		// Frames 40 to 44 open the info bubble, whose label sits in its own info clip apart from
		// the message bubble.
		m_kerubim.PlayBeetween(40, 44, false);
		TextField keruText = m_kerubim.Clip.GetClip("info").GetText("label");
	  	keruText.text = text;
		m_keruinfoShown = true;
	}
	
	///////////////////////////////////////////
	// HideKeruInfo
	///////////////////////////////////////////
	private void HideKeruInfo()
	{
		if (m_keruinfoShown)
		{
			// Frames 50 to 55 close the info bubble and the slider is shown again.
			m_kerubim.PlayBeetween(50, 55, false);
			m_slider.Clip.alpha = 1.0f;
			m_keruinfoShown = false;
		}
	}
}
