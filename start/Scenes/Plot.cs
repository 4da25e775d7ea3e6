/*
 * The plot dialogue and the story plot scene. PlotDialogManager (in the menu, the battle and the
 * story scene) makes its dialogue from the prefab built here on the first line: the backdrops named
 * after DialogMapBG_Type, the speaker portraits "<npcName>_<expression>" (PackedSprite with
 * RoleExpressionController), the face icons named after DialogLovelyFace, the name plate, the frame
 * with the text CharacterBehavior types out and its blinking next button, the branch answers of
 * DialogBranchControl and the skip button. A tap anywhere (console: touch X Y, release) advances a
 * line; Button_NextLine does the same where a line shows it; a branch line waits for Button_Branch.
 * The story scene (StoryPlotSceneName) plays the plot GameRunningData names and leaves for the
 * loading scene when the plot ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>The speakers the plot files name, each with the expressions they use.</summary>
	static readonly string[] PlotSpeakers = { "Guide", "Captain" };
	static readonly DialogNPCExpression_Type[] PlotExpressions = { DialogNPCExpression_Type.Normal, DialogNPCExpression_Type.Angry };

	/// <summary>A PlotDialogManager with its dialogue prefab; the dialogue itself is made on the first line.</summary>
	public static PlotDialogManager PlotDialogs(Transform parent = null)
	{
		PlotDialogManager manager = Obj("PlotDialogManager", parent).AddComponent<PlotDialogManager>();
		Fill(manager, "obj_PlotDialog", "obj_PrefabDialog");
		manager.obj_PrefabDialog = Prefab(() => PlotDialog(manager));
		manager.DebugChapterName = string.Empty;
		return manager;
	}

	static GameObject PlotDialog(PlotDialogManager manager)
	{
		DialogViewController view = Obj("PlotDialog").AddComponent<DialogViewController>();
		Transform root = view.transform;

		// Backdrops behind everything, parked off screen until a line names one.
		view.obj_Maps = new List<GameObject>();
		foreach (DialogMapBG_Type map in Enum.GetValues(typeof(DialogMapBG_Type)))
		{
			if (map == DialogMapBG_Type.Map_None) continue;
			view.obj_Maps.Add(Parked(Art(map.ToString(), root), 10));
		}

		view.obj_CharacterExpressions = new List<GameObject>();
		foreach (string speaker in PlotSpeakers)
		{
			foreach (DialogNPCExpression_Type expression in PlotExpressions)
			{
				GameObject portrait = Obj(speaker + "_" + expression, root);
				portrait.AddComponent<PackedSprite>();
				portrait.AddComponent<RoleExpressionController>();
				view.obj_CharacterExpressions.Add(Parked(portrait, 5));
			}
		}

		view.obj_LovelyFaces = new List<GameObject>();
		foreach (DialogLovelyFace face in Enum.GetValues(typeof(DialogLovelyFace)))
		{
			if (face == DialogLovelyFace.Face_None) continue;
			view.obj_LovelyFaces.Add(Parked(Art(face.ToString(), root), -1));
		}

		// The frame with the speaker's name and the line.
		view.obj_DialogFrame = Obj("DialogFrame", root, new Vector3(0, 0, -1));
		view.obj_HeadName = Art("HeadName", view.obj_DialogFrame.transform);
		view.text_CharacterName = Text("text_CharacterName", view.obj_HeadName.transform);
		CharacterBehavior text = view.obj_DialogFrame.AddComponent<CharacterBehavior>();
		text.text_Content = Text("text_Content", view.obj_DialogFrame.transform);
		text.obj_NextBtn = Button("Button_NextLine", view.obj_DialogFrame.transform, manager, "ClickToNextContent").gameObject;

		DialogBranchControl branches = root.gameObject.AddComponent<DialogBranchControl>();
		branches.obj_BranchDialog = Obj("BranchDialog", root, new Vector3(0, 0, -5));
		branches.obj_BranchDialog.SetActive(false);
		branches.pre_Button = Prefab(BranchButton);

		view.obj_Skip = Button("Button_SkipPlot", root, view, "Invoke_SkipPlot").gameObject;
		return view.gameObject;
	}

	/// <summary>An answer of a branch line: the button, with its text as the first child.</summary>
	static GameObject BranchButton()
	{
		UIButton button = Obj("Button_Branch").AddComponent<UIButton>();
		Text("text_Branch", button.transform);
		return button.gameObject;
	}

	static GameObject Parked(GameObject go, float z)
	{
		go.transform.localPosition = new Vector3(1000, 0, z);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The story plot: StoryPlotSceneLogic opens the plot GameRunningData names (a stage's plot
	/// before its first battle, or the story after the zero stage); its last line leaves through
	/// PlotDialogManager.ChangeCurScene for the loading scene, which goes on to the battle.
	/// </summary>
	[Scene(StoryPlotSceneName)]
	static void StoryPlot()
	{
		MainCamera();
		PlotDialogs();
		// The skip button ends the tutorial stories (stage progress 9 and 106) through it.
		Make<GameTutorialManager>("GameTutorialManager");
		StoryPlotSceneLogic logic = Make<StoryPlotSceneLogic>("StoryPlotSceneLogic");
		logic.DebugChapterName = string.Empty;
	}

	/// <summary>
	/// The battle's tutorial parts: the pointers of UIBattle_Tutorial (under the HUD), the steps of
	/// GameTutorialManager and Tutorial_PlotLoading, and the plot dialogue they open. Returns the
	/// pointers so the battle can hand it its HP and gold panels and the weapon-change button.
	/// </summary>
	public static UIBattle_Tutorial BattleTutorialParts(Transform hud)
	{
		Make<GameTutorialManager>("GameTutorialManager");
		Make<Tutorial_PlotLoading>("Tutorial_PlotLoading");
		PlotDialogs();
		return Make<UIBattle_Tutorial>("UIBattle_Tutorial", hud);
	}
}
