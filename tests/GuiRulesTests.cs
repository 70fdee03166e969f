// Rules of the texts and the GUI layer: Localizer and sGUILabel, Objectives' success and texts,
// Swipe, sBaseComponents' triangles, proportions and percent scaling, TimerUtils.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks game rules through the stub engine: objects come from RulesRig, frames pass with
/// EngineLoop.Step or Run, and some methods are called by name through RulesRig.Call.
/// </summary>
public class GuiRulesTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the rig and the level statistics are reset
	/// before every test, whatever order the tests run in.
	/// </summary>
	public GuiRulesTests()
	{
		RulesRig.Fresh();
		Statistics.ResetStatisticForNewLevel();
	}

	#region Localizer
	[Fact]
	public void Text_MissingInTheLanguage_FallsBackToEnglish()
	{
		Localizer l = RulesRig.Loc();
		l.GoToNextLanguage();		// Italian
		// Text A has only an English entry while B has both, so A tests the fallback and B the
		// current language.
		RulesRig.Call(l, "ReadTextFromXML", "<l><language name=\"English\">E</language><language name=\"Italian\">I</language>"
			+ "<text name=\"A\"><lang name=\"English\" fontSize=\"20\" lineSpacing=\"2\">Only English</lang></text>"
			+ "<text name=\"B\"><lang name=\"English\" fontSize=\"20\" lineSpacing=\"2\">Both</lang>"
			+ "<lang name=\"Italian\" fontSize=\"30\" lineSpacing=\"3\">Entrambi</lang></text></l>");
		float fSize;
		int iSpacing;
		// Italian is current, but A has no Italian entry, so the English text comes back together
		// with its own size 20 and spacing 2.
		Assert.Equal("Only English", l.GetText("A", out fSize, out iSpacing));
		Assert.Equal((20f, 2), (fSize, iSpacing));
		Assert.Equal(20f, l.GetFontSizeForText("A"));
		// Index 1 is B, the second text node, which does have an Italian entry.
		Assert.Equal("Entrambi", l.GetText(1));
	}

	[Fact]
	public void NextLanguage_Wraps_IsSaved_AndRelabelsLocalizedLabelsOnly()
	{
		Localizer l = RulesRig.Loc();
		sGUILabel oCoins = RulesRig.Add<sGUILabel>("CoinsLabel");
		oCoins.SetLocText(LocalizedText.eLocalizedText.LT_GIFT_2, "50");
		sGUILabel oPlain = RulesRig.Add<sGUILabel>("PlainLabel");
		oPlain.SetLocText(LocalizedText.eLocalizedText.LT_GIFT_1);
		// Setting text directly after SetLocText makes this label show "7", which the language
		// change must not overwrite.
		oPlain.text = "7";
		Assert.Equal("You got 50 coins!", oCoins.text);
		l.GoToNextLanguage();
		Assert.Equal("Hai ricevuto 50 monete!", oCoins.text);
		// Only the localized label is refilled, its argument "50" included.
		Assert.Equal("7", oPlain.text);
		Assert.Equal("Italian", PlayerPrefs.GetString("CurrentLanguage"));
		// Going on from the last language wraps back to English.
		l.GoToNextLanguage();
		Assert.Equal("You got 50 coins!", oCoins.text);
	}

	[Fact]
	public void FontSize_IsReadWithADot_WhateverTheDevicesDecimalSeparator()
	{
		Localizer l = RulesRig.Loc();
		// The device culture is saved and restored in finally, so a failing parse cannot leave the
		// comma culture in place for later tests.
		CultureInfo oDevice = CultureInfo.CurrentCulture;
		CultureInfo oComma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		oComma.NumberFormat.NumberDecimalSeparator = ",";
		oComma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = oComma;
		try
		{
			RulesRig.Call(l, "ReadTextFromXML", "<l><language name=\"English\">E</language>"
				+ "<text name=\"A\"><lang name=\"English\" fontSize=\"20.5\" lineSpacing=\"2\">Half</lang></text></l>");
		}
		finally { CultureInfo.CurrentCulture = oDevice; }
		// Under this culture a culture-dependent parse of "20.5" would read the dot as a group
		// separator and give 205, so getting 20.5 shows the file was read with a fixed dot.
		Assert.Equal(20.5f, l.GetFontSizeForText("A"));
	}

	[Fact]
	public void TextByNumber_IsTheNodesPositionInTheFile()
	{
		Localizer l = RulesRig.Loc();
		// Every enum value must name the text at its own number.
		foreach (LocalizedText.eLocalizedText e in Enum.GetValues(typeof(LocalizedText.eLocalizedText)))
			Assert.Equal(e.ToString(), l.GetLocalizedStringID((int)e));
		Assert.Equal("Unbeatable", l.GetText(105));
		// A number past the last text gives an empty string rather than throwing.
		Assert.Equal("", l.GetText(1000));
	}
	#endregion

	#region Objectives
	[Fact]
	public void ObjectiveSuccess_All_Second_Third_None()
	{
		Objectives o = RulesRig.Add<Objectives>("Pfb_GameControl");
		o.m_eSecondObjective = Objectives.eObjectiveType.DONT_DIE_IN_LEVEL;
		o.m_eThirdObjective = Objectives.eObjectiveType.DONT_KILL_ENEMIES;
		// There is no kill and no lost life yet, so both extra objectives hold.
		Assert.Equal(Objectives.eObjectiveSuccess.ALL, o.GetObjectiveSuccess());
		Statistics.EnemyKilled();
		// A kill breaks the third objective, DONT_KILL_ENEMIES, leaving only the second.
		Assert.Equal(Objectives.eObjectiveSuccess.SECOND, o.GetObjectiveSuccess());
		Statistics.ResetStatisticForNewLevel();
		Statistics.LifeLost();
		// After the reset, a lost life breaks only the second objective, DONT_DIE_IN_LEVEL.
		Assert.Equal(Objectives.eObjectiveSuccess.THIRD, o.GetObjectiveSuccess());
		Statistics.EnemyKilled();
		// With both a kill and a lost life, neither objective holds.
		Assert.Equal(Objectives.eObjectiveSuccess.NONE, o.GetObjectiveSuccess());
	}

	[Fact]
	public void ObjectiveText_FillsInThePowerUpName_TheTimeAndThePortals()
	{
		RulesRig.Loc();
		Objectives o = RulesRig.Add<Objectives>("Pfb_GameControl");
		o.ma_sObjectiveText = new[] { "LT_OBJ_BEAT_TIME", "LT_OBJ_COLLECT_ALL_COINS", "LT_OBJ_USE_NO_MORE_FALL",
			"LT_OBJ_USE_UNBEATABLE", "LT_OBJ_USE_COLOR_HELP", "LT_OBJ_USE_FREEZE_POWER", "LT_OBJ_USE_PORTAL_HELP",
			"LT_OBJ_DONT_DIE_IN_LEVEL", "LT_OBJ_DONT_KILL_ENEMIES", "LT_OBJ_CORRECT_PORTALS" };
		// 75 s shows as 01:15.
		o.m_iTimeToBeat = 75;
		o.m_iCorrectPortals = 4;
		var dExpected = new Dictionary<Objectives.eObjectiveType, string> {
			{ Objectives.eObjectiveType.USE_NO_MORE_FALL, "Use No More Fall" },
			{ Objectives.eObjectiveType.USE_UNBEATABLE, "Use Unbeatable" },
			{ Objectives.eObjectiveType.USE_COLOR_HELP, "Use Colour Help" },
			{ Objectives.eObjectiveType.USE_FREEZE_POWER, "Use Freeze Time" },
			{ Objectives.eObjectiveType.USE_PORTAL_HELP, "Use Portal Help" },
			{ Objectives.eObjectiveType.BEAT_TIME, "Finish in less than 01:15" },
			{ Objectives.eObjectiveType.CORRECT_POSRTALS_AT_FIRST_TIME, "Take 4 right portals at the first try" } };
		float fSize = 0f;
		int iSpacing = 0;
		foreach (var p in dExpected)
		{
			o.m_eThirdObjective = p.Key;
			// Index 1 reads the third objective, which is why the loop sets m_eThirdObjective.
			Assert.Equal(p.Value, o.GetObjectiveText(1, out fSize, out iSpacing));
		}
		// Size and spacing come from the localized entry of the last text read.
		Assert.Equal((32f, 1), (fSize, iSpacing));
		o.m_eSecondObjective = Objectives.eObjectiveType.COUNT;
		// COUNT is no real objective, so index 0, the second objective, gives the error text.
		Assert.Equal("ERROR OBJECTIVE TEXT", o.GetObjectiveText(0, out fSize, out iSpacing));
	}
	#endregion

	#region Swipe
	/// <summary>A vertical menu after Start, enabled.</summary>
	static Swipe Menu(float fScreenMovingRatio, float fMinY, float fMaxY)
	{
		RulesRig.Add<sGUIRoot>("SGUI_Root");
		RulesRig.MainCamera();
		Swipe s = RulesRig.Add<Swipe>("LevelsMenu");
		s.m_fScreenMovingRatio = fScreenMovingRatio;
		s.m_fMinYPosition = fMinY;
		s.m_fMaxYPosition = fMaxY;
		// One frame lets Start run on the new objects before the menu is enabled.
		EngineLoop.Step();
		s.Swipe_Enable(false);
		return s;
	}

	/// <summary>The pointer held (down) at y for one frame.</summary>
	static void Pointer(float fY)
	{
		// The stub screen is 640 x 960 with (0,0) at the lower left, so x 320 is the middle and y
		// runs upward from 0 to 960.
		EngineLoop.PointerDown(new Vector3(320, fY, 0));
		EngineLoop.Step();
	}

	[Fact]
	public void Drag_FollowsThePointer_ClampedBetweenMinAndMax()
	{
		// Ratio 2 turns a drag of the whole screen height into 2 units, and the menu may move only
		// between -0.5 and 0.5.
		Swipe s = Menu(2f, -0.5f, 0.5f);
		Pointer(480);
		Pointer(600);		// past the dead zone: the drag starts from here
		Pointer(660);		// 1/16 of the screen up, times 2
		Assert.Equal(0.125f, s.transform.position.y, 5);
		// 900 - 600 = 300 px is 0.625 units, above the 0.5 maximum, so the position clamps.
		Pointer(900);
		Assert.Equal(s.m_fMaxYPosition, s.transform.position.y, 5);
		// 0 - 600 = -600 px is -1.25 units, below the -0.5 minimum, so the position clamps again.
		Pointer(0);
		Assert.Equal(s.m_fMinYPosition, s.transform.position.y, 5);
	}

	[Fact]
	public void Flick_IsCappedAtMaxSpeed_ThenFrictionStopsIt()
	{
		Swipe s = Menu(0.1f, -100f, 100f);
		Pointer(480);
		Pointer(380);
		Pointer(300);
		Pointer(100);		// 280 px in two frames: 4.375 screens a second
		// Releasing starts the flick with the speed measured while dragging.
		EngineLoop.PointerUp(new Vector3(320, 90, 0));
		EngineLoop.Step();
		float fY0 = s.transform.position.y, fDt = EngineLoop.DeltaTime;
		EngineLoop.Step();
		// capped at 3.5, whose friction is 4.4375
		Assert.Equal(-(3.5f - 4.4375f * fDt) * fDt, s.transform.position.y - fY0, 5);
		// Slowing by 4.4375 a second, a speed of 3.5 runs out after about 0.79 s, well within 3 s.
		EngineLoop.Run(3f);
		Assert.False(s.IsMoving());
		float fYStop = s.transform.position.y;
		EngineLoop.Run(0.5f);
		// Once stopped, the menu stays put, and overall the flick carried it downward.
		Assert.Equal(fYStop, s.transform.position.y);
		Assert.True(fYStop < fY0);
	}
	#endregion

	#region sBaseComponents
	[Fact]
	public void Triangles_TwoPerQuad_OnlyForWholeQuadsWithUvs()
	{
		sGUIImage o = RulesRig.Add<sGUIImage>("Quads");
		o.m_aVertices = new Vector3[8];
		o.m_aUvs = new Vector2[8];
		RulesRig.Call(o, "CalculateTriangles");
		// Each quad of four vertices gives two triangles, (0,3,1) and (2,3,0); the second quad
		// uses the same pattern plus 4.
		Assert.Equal(new[] { 0, 3, 1, 2, 3, 0, 4, 7, 5, 6, 7, 4 }, o.m_aTriangles);
		o.m_aVertices = new Vector3[6];
		o.m_aUvs = new Vector2[6];
		RulesRig.Call(o, "CalculateTriangles");
		// Six vertices are not a whole number of quads, so the expected array is the 12 entries of
		// the eight-vertex call, left unchanged.
		Assert.Equal(12, o.m_aTriangles.Length);
	}

	[Fact]
	public void KeepProportions_HeightAndPositionFollowTheNewWidth()
	{
		Camera oCam = RulesRig.MainCamera();
		sGUIImage o = RulesRig.Add<sGUIImage>("Banner");
		BoxCollider oBox = o.gameObject.AddComponent<BoxCollider>();
		o.m_eResizeIfNewRatioIs = sBaseComponents.eResizeIfRatio.ALWAYS;
		o.m_bKeepProportions = true;
		o.m_bScaleYPosition = true;
		o.m_aVertices = new[] { new Vector3(-50, 25, 0), new Vector3(50, 25, 0), new Vector3(-50, -25, 0), new Vector3(50, -25, 0) };
		o.cachedAspectRatio = oCam.aspect / 0.84f;		// the screen is 0.84 as wide as designed
		o.cachedPosition = new Vector3(10, 5, 0);
		EngineLoop.Step();		// Start resizes
		// The 100 x 50 quad is scaled by 0.84 in both directions: half width 50 becomes 42 and,
		// kept proportional, half height 25 becomes 21.
		Assert.Equal(42f, o.m_aVertsDraw[1].x, 3);
		Assert.Equal(21f, o.m_aVertsDraw[1].y, 3);
		Assert.Equal(-21f, o.m_aVertsDraw[2].y, 3);
		// With m_bScaleYPosition set, the cached position (10, 5) scales by the same 0.84 to (8.4,
		// 4.2).
		Assert.Equal(8.4f, o.transform.position.x, 3);
		Assert.Equal(4.2f, o.transform.position.y, 3);
		// The box collider takes the full size of the new quad, 84 x 42.
		Assert.Equal(84f, oBox.size.x, 3);
		Assert.Equal(42f, oBox.size.y, 3);

		sGUIImage oNoBox = RulesRig.Add<sGUIImage>("NoCollider");		// the collider is optional
		MeshFilter oMesh = oNoBox.gameObject.AddComponent<MeshFilter>();
		oNoBox.m_eResizeIfNewRatioIs = sBaseComponents.eResizeIfRatio.ALWAYS;
		oNoBox.m_bKeepProportions = true;
		oNoBox.m_aVertices = new[] { new Vector3(-50, 25, 0), new Vector3(50, 25, 0), new Vector3(-50, -25, 0), new Vector3(50, -25, 0) };
		oNoBox.m_aUvs = new Vector2[4];
		oNoBox.cachedAspectRatio = oCam.aspect / 0.84f;
		// This frame starts only the new image, and its resize reaches its MeshFilter's mesh
		// without any collider present.
		EngineLoop.Step();
		Assert.Equal(42f, oMesh.mesh.vertices[1].x, 3);
	}

	[Fact]
	public void ScaleByPercent_SizesTheQuadFromTheScreen_TopVerticesAbove()
	{
		RulesRig.MainCamera().gameObject.tag = sBaseComponents.m_ksGUICameraTag;		// 640 x 960: 1.333 x 2 units
		sGUIImage o = RulesRig.Add<sGUIImage>("HalfScreen");
		o.m_aVertices = new Vector3[4];
		o.m_fScalePercentX = 0.5f;
		o.m_fScalePercentY = 0.25f;
		o.m_bScaleByPercent = true;
		RulesRig.Call(o, "ScaleByPercent");
		// Half of the 1.333-unit width is 0.667, so the quad's left edge is at -0.333.
		Assert.Equal(-1f / 3f, o.m_aVertices[0].x, 4);
		// A quarter of the 2-unit height is 0.5, split as 0.25 above the centre and 0.25 below.
		// Vertex 0 is a top vertex and vertex 3 a bottom one.
		Assert.Equal(0.25f, o.m_aVertices[0].y, 4);
		Assert.Equal(-0.25f, o.m_aVertices[3].y, 4);
		// The flag is cleared after scaling, so the quad is scaled only once.
		Assert.False(o.m_bScaleByPercent);
	}
	#endregion

	#region TimerUtils
	[Fact]
	public void Timer_IgnoresANewStartWhileRunning()
	{
		TimerUtils t = RulesRig.Add<TimerUtils>("Clock");
		var l = new List<string>();
		t.Start(1f, () => l.Add("A"));
		// While A's timer runs, this Start is ignored, so B never fires.
		t.Start(0.1f, () => l.Add("B"));
		EngineLoop.Run(0.5f);
		Assert.Empty(l);
		// A fires once its 1 s has passed, somewhere between 0.5 s and 1.5 s.
		EngineLoop.Run(1f);
		Assert.Equal(new[] { "A" }, l);
	}

	[Fact]
	public void Timer_RestartedWithStop_FiresTheHeldCallbackFirst_TheNewOneWaitsForTheNextStart()
	{
		TimerUtils t = RulesRig.Add<TimerUtils>("Clock");
		var l = new List<string>();
		t.Start(1f, () => l.Add("A"));
		// With the last argument true, the running timer is stopped and its callback A runs early,
		// as the next check shows; B is held.
		t.Start(0.5f, () => l.Add("B"), true);
		EngineLoop.Run(0.7f);
		Assert.Equal(new[] { "A" }, l);
		EngineLoop.Run(1f);
		// B is not fired by time alone: it waits for the next Start.
		Assert.Equal(new[] { "A" }, l);
		t.Start(0.5f, () => l.Add("C"));
		EngineLoop.Run(0.7f);
		// The next Start's timer fires the held B, not C.
		Assert.Equal(new[] { "A", "B" }, l);
	}

	[Fact]
	public void Timer_ACallbackThatStartsItAgain_RunsTheNewCallbackOnce()
	{
		TimerUtils t = RulesRig.Add<TimerUtils>("Clock");
		var l = new List<string>();
		// A fires at 0.5 s and starts the timer again from inside its own callback, so B follows
		// at 1 s.
		t.Start(0.5f, () => { l.Add("A"); t.Start(0.5f, () => l.Add("B")); });
		EngineLoop.Run(1.5f);
		Assert.Equal(new[] { "A", "B" }, l);
		t.Start(0.5f, () => l.Add("C"));
		EngineLoop.Run(1f);
		// A later Start works normally, and C fires once.
		Assert.Equal(new[] { "A", "B", "C" }, l);
	}
	#endregion
}
