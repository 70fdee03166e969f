// Rules of the level and the small utilities: power-ups after a death, TextureAnimations' frames and pan, SfxManager's pools (SfxPool),
// Tutorial's floor messages, ByteReader, MathUtils, Utils2D.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests that build single objects by hand instead of loading the game. Each test starts from a
/// reset engine and a new empty prefs file.
/// </summary>
public class LevelRulesTests
{
	public LevelRulesTests()
	{
		RulesRig.Fresh();
	}

	#region TextureAnimations
	/// <summary>A 4 x 2 sprite sheet playing frames 5 and 6, 0.09 s each, 0.5 s apart.</summary>
	static TextureAnimations Sheet(string sName, bool bStayOnFirstFrameAtLoopEnd)
	{
		// The component's fields are set by reflection. The minimum and maximum loop gap are
		// equal, so the pause between loops is exactly 0.5 s instead of a random length.
		GameObject go = new GameObject(sName);
		go.AddComponent<Renderer>();
		TextureAnimations a = go.AddComponent<TextureAnimations>();
		RulesRig.Set(a, "me_AnimType", TextureAnimations.TextureAnimType.Frames);
		RulesRig.Set(a, "m_iNumOfColForFrames", 4);
		RulesRig.Set(a, "m_iNumOfRowForFrames", 2);
		RulesRig.Set(a, "m_iFirstFrameIndex", 5);
		RulesRig.Set(a, "m_iLastFrameIndex", 6);
		RulesRig.Set(a, "m_fTimeBetweenFrames", 0.09f);
		RulesRig.Set(a, "m_fMinTimeBetweenLoops", 0.5f);
		RulesRig.Set(a, "m_fMaxTimeBetweenLoops", 0.5f);
		RulesRig.Set(a, "m_bStayOnFirstFrameAtLoopEnd", bStayOnFirstFrameAtLoopEnd);
		return a;
	}

	/// <summary>The sheet frame the material shows (row-major offsets), -1 for none of them.</summary>
	static int Shown(TextureAnimations a)
	{
		Matrix4x4 m = a.renderer.materials[0].GetMatrix("_Rotation");
		// For each of the 8 cells, builds the translation the sheet should use: column f % 4 times
		// 1/4 and row f / 4 times 1/2. Frame 6 is column 2, row 1, giving offset (0.5, 0.5). An
		// untouched identity matrix matches frame 0, which is why both recorded sequences open
		// with 0.
		for (int f = 0; f < 8; f++)
		{
			Vector2 v;
			v.x = (f % 4) * (1.0f / 4);
			v.y = (f / 4) * (1.0f / 2);
			if (Matrix4x4.TRS(v, Quaternion.Euler(0, 0, 0), Vector3.one).Equals(m)) return f;
		}
		// The match is exact, so any other matrix gives -1.
		return -1;
	}

	[Fact]
	public void Frames_WalkTheSheet_ThenHoldTheLastOrGoBackToFrameZero()
	{
		TextureAnimations oHold = Sheet("Hold", false), oBack = Sheet("Back", true);
		var lHold = new List<int>();
		var lBack = new List<int>();
		// Ninety steps cover several loops. Only changes are recorded, starting from the marker
		// -2, so each list is the sequence of distinct frames shown.
		for (int i = 0; i < 90; i++)
		{
			EngineLoop.Step();
			if (lHold.LastOrDefault(-2) != Shown(oHold)) lHold.Add(Shown(oHold));
			if (lBack.LastOrDefault(-2) != Shown(oBack)) lBack.Add(Shown(oBack));
		}
		// With false, frames 5 and 6 repeat and 6 stays up during each 0.5 s gap. With true, frame
		// 0 is shown in every gap.
		Assert.Equal(new[] { 0, 5, 6, 5, 6, 5, 6 }, lHold.Take(7));
		Assert.Equal(new[] { 0, 5, 6, 0, 5, 6, 0 }, lBack.Take(7));
	}

	[Fact]
	public void Pan_ToTheLeft_DriftsForAWholeLoopBeforeItRestarts()
	{
		GameObject go = new GameObject("Water");
		go.AddComponent<Renderer>();
		TextureAnimations a = go.AddComponent<TextureAnimations>();
		RulesRig.Set(a, "me_AnimType", TextureAnimations.TextureAnimType.Pan);
		RulesRig.Set(a, "m_iNumOfMaterialToAnim", 1);
		RulesRig.Set(a, "m_avTranslationSpeed", new[] { new Vector2(-0.5f, 0f) });
		RulesRig.Set(a, "m_afTranslationTimeBetweenLoop", new float[0]);
		// The expected offset is the speed times the summed frame times, so the check does not
		// depend on a fixed step. With an empty time-between-loops array, the pan must drift
		// through all 30 steps without restarting.
		float fElapsed = 0f;
		for (int i = 0; i < 30; i++)
		{
			EngineLoop.Step();
			fElapsed += Time.deltaTime;
		}
		Vector2 v = fElapsed * new Vector2(-0.5f, 0f);
		Assert.Equal(Matrix4x4.TRS(v, Quaternion.Euler(0, 0, 0), Vector3.one), a.renderer.materials[0].GetMatrix("_Rotation"));
	}
	#endregion

	#region SfxManager
	/// <summary>The manager after Start, with a coin emitter (10 s clip, volume 0.8) pooled iCount times.</summary>
	static SfxManager Sfx(int iCount)
	{
		// Sound is switched on before the manager's Start, which runs at the single Step below
		// together with the tagged template's SfxData.
		OptionController.SoundOn = true;
		RulesRig.Add<SfxManager>("Pfb_SfxManager");
		GameObject oTemplate = new GameObject("Sfx_Coins") { tag = "SFX" };
		AudioSource oSource = oTemplate.AddComponent<AudioSource>();
		// 441000 mono samples at 44100 Hz make a 10 s clip, long enough to stay busy through the
		// checks.
		oSource.clip = AudioClip.Create("coin", 441000, 1, 44100, false);
		oSource.volume = 0.8f;
		SfxData oData = oTemplate.AddComponent<SfxData>();
		RulesRig.Set(oData, "m_eEmitterType", SfxEnum.COINS);
		RulesRig.Set(oData, "m_iEmitterCount", iCount);
		EngineLoop.Step();
		return SfxManager.Instance;
	}

	static AudioSource Element(int i)
	{
		// Reads the pool's element array by reflection, so a test can reach the AudioSource behind
		// an index returned by Play.
		SfxPool oPool = RulesRig.Get<Dictionary<SfxEnum, SfxPool>>(SfxManager.Instance, "m_dPools")[SfxEnum.COINS];
		return RulesRig.Get<GameObject[]>(oPool, "m_aoElements")[i].GetComponent<AudioSource>();
	}

	[Fact]
	public void Pool_PlaysAFreeElement_ElseTheNextInTurn()
	{
		SfxManager m = Sfx(2);
		// With two elements, free ones are taken in turn: 0, then 1. When both are busy, Play goes
		// round again from 0. After an immediate Stop of element 0, it is the one reused and moved
		// to the given position. A type with no pool gives -1.
		Assert.Equal(0, m.Play(SfxEnum.COINS, Vector3.zero));
		Assert.Equal(1, m.Play(SfxEnum.COINS, Vector3.zero));
		Assert.Equal(0, m.Play(SfxEnum.COINS, Vector3.zero));		// all busy
		Assert.Equal(1, m.Play(SfxEnum.COINS, Vector3.zero));
		m.Stop(SfxEnum.COINS, 0, true);
		Assert.Equal(0, m.Play(SfxEnum.COINS, new Vector3(2, 0, 0)));
		Assert.Equal(new Vector3(2, 0, 0), Element(0).transform.position);
		Assert.Equal(-1, m.Play(SfxEnum.KEY_TAKEN));
	}

	[Fact]
	public void StopWithFade_LowersTheVolumeThenStops_TheNextPlayRestoresIt()
	{
		SfxManager m = Sfx(1);
		// Stopping with false fades: one step later the clip still plays at a volume between full
		// 0.8 and silence. After 0.6 s more it has stopped at volume 0, and the next Play restores
		// the template's 0.8.
		int e = m.Play(SfxEnum.COINS, Vector3.zero);
		m.Stop(SfxEnum.COINS, e, false);
		EngineLoop.Step();
		Assert.True(Element(e).isPlaying);
		Assert.InRange(Element(e).volume, 0.01f, 0.79f);
		EngineLoop.Run(0.6f);
		Assert.False(Element(e).isPlaying);
		Assert.Equal(0f, Element(e).volume);
		m.Play(SfxEnum.COINS, Vector3.zero);
		Assert.True(Element(e).isPlaying);
		Assert.Equal(0.8f, Element(e).volume);
	}
	#endregion

	#region Lives
	[Fact]
	public void PowerUps_LaunchableAgainOnceTheBallRespawns_NotWhileTheSaveMeIsOut()
	{
		// One saved life is on hand, so the last death brings the save-me dialog.
		PlayerPrefs.SetInt(StoreManager.m_ksTotalLife, 1);
		EngineLoop.SceneBuilder = Scenes.Build;
		EngineLoop.LoadScene("Box_1_1");
		EngineLoop.Step();
		GameControl.Instance.PlayerLoseLive();		// lives left: the ball respawns at once
		// While the ball is back in play a power-up can be launched; while the save-me dialog
		// waits, none can.
		Assert.True(PowerUpManager.Instance.IsPowerUpLaunchable(PowerUpType.UNBEATABLE));
		GameControl.Instance.PlayerLoseLive();
		GameControl.Instance.PlayerLoseLive();		// the last: the save-me dialog is out
		Assert.False(PowerUpManager.Instance.IsPowerUpLaunchable(PowerUpType.UNBEATABLE));
	}
	#endregion

	#region Tutorial
	/// <summary>Records the Fade_ messages an advice receives.</summary>
	class FadeLog : MonoBehaviour
	{
		/// <summary>
		/// Each message appends one word, so order and repeats can be checked.
		/// </summary>
		public readonly List<string> m_lMessages = new List<string>();
		void Fade_FadeIn() { m_lMessages.Add("In"); }
		void Fade_FadeOut() { m_lMessages.Add("Out"); }
		void Fade_HideNow() { m_lMessages.Add("Hide"); }
	}

	/// <summary>Floor_1 holding the tutorial Tuto_Jump, whose advice starts hidden; after Start.</summary>
	static (Floor, FadeLog) FloorWithTutorial(bool bDisabled)
	{
		// The advice object starts inactive and has no parent. The puzzle arrays are set to empty
		// arrays, and one Step runs the Start methods.
		Floor f = RulesRig.Add<Floor>("Floor_1");
		Tutorial t = RulesRig.Add<Tutorial>("Tuto_Jump", f.gameObject);
		FadeLog oAdvice = RulesRig.Add<FadeLog>("TutoAdvice", null, false);
		RulesRig.Set(t, "me_TutorialType", Tutorial.eTutorialTypes.Enemy);
		RulesRig.Set(t, "mao_TutorialAdvices", new[] { oAdvice.gameObject });
		RulesRig.Set(t, "mao_PuzzleTurotialNumbers", new GameObject[0]);
		RulesRig.Set(t, "mao_PuzzlePlatforms", new GameObject[0]);
		RulesRig.Set(t, "mao_PuzzleTutorialCircles", new GameObject[0]);
		RulesRig.Set(t, "mb_TutorialDisabled", bDisabled);
		RulesRig.Set(f, "m_aoElements", new[] { t.gameObject });
		EngineLoop.Step();
		return (f, oAdvice);
	}

	[Fact]
	public void FloorActivated_ShowsTheAdvice_DeactivationFadesItOutOnce()
	{
		var (oFloor, oAdvice) = FloorWithTutorial(false);
		// Activation shows the advice and saves it as used under "UsedTutorial_" + "Floor_1" +
		// "Tuto_Jump". Deactivating twice must fade it out only once.
		oFloor.Activate();
		Assert.True(oAdvice.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("UsedTutorial_Floor_1Tuto_Jump"));
		oFloor.Deactivate();
		oFloor.Deactivate();
		Assert.Equal(1, oAdvice.m_lMessages.Count(s => s == "Out"));
	}

	[Fact]
	public void DisabledTutorial_HidesTheAdvice_OnFloorActivated()
	{
		var (oFloor, oAdvice) = FloorWithTutorial(true);
		// The advice is switched on by hand first, so the disabled tutorial can be seen turning it
		// off; nothing is saved as used.
		oAdvice.gameObject.SetActive(true);
		oFloor.Activate();
		Assert.False(oAdvice.gameObject.activeSelf);
		Assert.Contains("Hide", oAdvice.m_lMessages);
		Assert.False(PlayerPrefs.HasKey("UsedTutorial_Floor_1Tuto_Jump"));
	}

	[Fact]
	public void DisabledButtonTutorial_StaysHidden_WhenItsButtonIsPressed()
	{
		var (oFloor, oAdvice) = FloorWithTutorial(true);
		Tutorial t = GameObject.Find("Tuto_Jump").GetComponent<Tutorial>();
		BaseButton oButton = RulesRig.Add<BaseButton>("Button");
		RulesRig.Set(oButton, "m_bActive", false);		// pressed
		GameObject oDoor = new GameObject("Door");
		oDoor.SetActive(false);
		// The tutorial becomes the button type after Start, and the next Step checks it. With its
		// button off, a disabled tutorial leaves the advice and the door both inactive and saves
		// nothing.
		RulesRig.Set(t, "me_TutorialType", Tutorial.eTutorialTypes.Button);
		RulesRig.Set(t, "mo_ActivationWithButton", oButton);
		RulesRig.Set(t, "mao_ObjectsToActivateWithButton", new[] { oDoor });
		EngineLoop.Step();
		Assert.False(oAdvice.gameObject.activeSelf);
		Assert.False(oDoor.activeSelf);
		Assert.False(PlayerPrefs.HasKey("UsedTutorial_Floor_1Tuto_Jump"));
	}
	#endregion

	#region Utilities
	[Fact]
	public void ByteReader_KeyValueLines_SplitAtTheFirstEquals_LastValueWins()
	{
		// "a = 1" is trimmed to a and 1. The blank line and "no pair" are skipped. "b=x=y" splits
		// at the first '=' into b and "x=y". "=v" with its empty key and "k=" with its empty value
		// are dropped. The last "a=2" overwrites a. Afterwards nothing is left to read.
		var r = new ByteReader(Encoding.UTF8.GetBytes("a = 1\r\n\r\nno pair\nb=x=y\n=v\nk=\na=2"));
		var d = r.ReadDictionary();
		Assert.Equal(new Dictionary<string, string> { { "a", "2" }, { "b", "x=y" } }, d);
		Assert.False(r.canRead);
	}

	[Fact]
	public void LimitValueInRange_MaxComesFirst_TheRangeFormKeepsTheSign()
	{
		// Argument order is value, max, min: 7 limits to 5 and -3 to 1. The two-argument form
		// limits the size and keeps the sign, so -7 becomes -5 and 3 stays 3.
		Assert.Equal(5f, MathUtils.LimitValueInRange(7f, 5f, 1f));
		Assert.Equal(1f, MathUtils.LimitValueInRange(-3f, 5f, 1f));
		Assert.Equal(-5f, MathUtils.LimitValueInRange(-7f, 5f));
		Assert.Equal(3f, MathUtils.LimitValueInRange(3f, 5f));
	}

	[Fact]
	public void IsValueInRange_ExcludesBothBounds_RoundfKeepsTheDecimals()
	{
		// Both bounds are excluded from the range. Roundf keeps the given number of decimals:
		// 3.14159 with 2 gives 3.14, and -1.23456 with 3 gives -1.235, compared to 5 places.
		Assert.False(MathUtils.IsValueInRange(1f, 1f, 2f));
		Assert.False(MathUtils.IsValueInRange(2f, 1f, 2f));
		Assert.True(MathUtils.IsValueInRange(1.5f, 1f, 2f));
		Assert.Equal(3.14f, MathUtils.Roundf(3.14159f, 2));
		Assert.Equal(-1.235f, MathUtils.Roundf(-1.23456f, 3), 5);
	}

	[Fact]
	public void Utils2D_NormalizedToScreen_DiagonalSquare_FlippedY()
	{
		// On a 640 x 960 screen: x = 0.5·640 = 320, y = 0.25·960 = 240, width = 0.5·640 = 320 and
		// height = 0.1·960 = 96.
		Rect r = Utils2D.NormalizedRectangleToScreenDimensions(new Rect(0.5f, 0.25f, 0.5f, 0.1f));	// 640 x 960
		Assert.Equal(320f, r.x, 3);
		Assert.Equal(240f, r.y, 3);
		Assert.Equal(320f, r.width, 3);
		Assert.Equal(96f, r.height, 3);
		// The square side is a fraction of the screen diagonal: sqrt(640² + 960²) ≈ 1153.78, and
		// 0.1 of that is 115.378.
		Rect s = Utils2D.NormalizedSquareToScreenDimensions(0.1f);
		Assert.Equal(115.378f, s.width, 2);
		Assert.Equal(s.width, s.height);
		// Y is flipped against the 960 pixel height: 960 − 100 = 860.
		Assert.Equal(new Vector2(10, 860), Utils2D.SwitchScreenY(new Vector2(10, 100)));
	}
	#endregion
}
