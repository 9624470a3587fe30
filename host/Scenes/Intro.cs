using TMPro;
using UnityEngine;

/// <summary>The intro story: the valley with two dialogs, then the shop with the third; Skip or its end goes to the first level.</summary>
public static partial class Scenes
{
	public static void Intro()
	{
		Clip("intro_bg_0", 3f, (3f, "Dialog_0"));
		Clip("intro_bg_1", 3f, (0.7f, "NextShot"), (3f, "Dialog_1"));
		Clip("intro_fadeOut_0", 1f, (1f, "GotoShopScene"));
		Clip("intro_fadeIn_1", 1f);
		Clip("intro_shop", 2f, (2f, "Dialog_2"));
		Clip("intro_fadeOut_1", 1f, (1f, "FinishIntro"));
		Clip("iceGolem_movingLeft", 3f, (1.5f, "MovingLeftMiddleEvent"));
		Clip("iceGolem_idle", 1f);
		Clip("intro_heroe_move", 2f, (2f, "FinishMoveEvent"));
		Clip("intro_heroe_idle", 1f);
		Clip("intro_bird_fly", 0.5f);
		Common("Intro");
		UnityEngine.Camera.main.gameObject.AddComponent<s_StoryDisplacement>();

		var intro = Obj<s_Intro>("Intro");
		var go = intro.gameObject;
		intro.anim = Animation(go);
		intro.skipTxt = Button("Skip", go, go, 8.2f, -4.8f, intro.Skip).txt;

		var bg = Panel("Background", go);
		Sprite(bg, "intro_valley");
		var sBg = bg.AddComponent<s_IntroBackground>();
		sBg.anim = Animation(bg);
		sBg.anim.defaultClip = "intro_bg_0";
		var shop = Panel("Shop", go, false);
		Sprite(shop, "intro_shop");
		Animation(shop).defaultClip = "intro_shop";
		intro.bgObj = bg;
		intro.shopObj = shop;
		intro.clickToContinueTxt = new TextMeshPro[2];
		sBg.continueClickObj = ContinueClick(bg, out intro.clickToContinueTxt[0]);
		shop.AddComponent<s_IntroShop>().continueClickObj = ContinueClick(shop, out intro.clickToContinueTxt[1]);
		intro.dialogsTxt = new[] { Dialog("Dialog_0", bg, -3, true), Dialog("Dialog_1", bg, 3, false), Dialog("Dialog_2", shop, 0, true) };
		var shots = bg.AddComponent<IntroShots>();
		shots.hide = intro.dialogsTxt[0].gameObject;
		shots.show = intro.dialogsTxt[1].gameObject;

		var golem = Obj<s_IntroGolem>("Golem", bg, 5, -1.5f);
		Sprite(golem.gameObject, "ice_golem");
		var golemAnim = Animation(golem.gameObject);
		golemAnim.defaultClip = "iceGolem_movingLeft";
		Set(golem, "anim", golemAnim);
		var heroe = Obj<s_IntroHeroe>("Heroe", bg, -5, -2);
		Sprite(heroe.gameObject, "heroe");
		heroe.anim = Animation(heroe.gameObject);
		heroe.anim.defaultClip = "intro_heroe_move";
		var birds = Bird("Birds", bg, null, -8, 3);
		birds.targetTr = Obj("BirdsTarget", bg, 8, 4.5f).transform;
		Bird("Bird_1", birds.gameObject, birds, -0.6f, 0.4f);
		Bird("Bird_2", birds.gameObject, birds, -0.8f, -0.3f);
	}

	/// <summary>The "click to continue" box that a Dialog_N event shows, with its text.</summary>
	static GameObject ContinueClick(GameObject parent, out TextMeshPro txt)
	{
		var box = Obj("ContinueClick", parent, 0, -4, false);
		txt = Text("clickToContinue", box);
		return box;
	}

	/// <summary>A story dialog: a speech panel (one sprite per template) and its text.</summary>
	static s_StoryDialog Dialog(string name, GameObject parent, float x, bool active)
	{
		var d = Obj<s_StoryDialog>(name, parent, x, 3, active);
		d.panelSprRend = Sprite(d.gameObject, "story_panel");
		Set(d, "pTemplateSprites", new[] { Art("story_panel_0"), Art("story_panel_1"), Art("story_panel_2"), Art("story_panel_3"), Art("story_panel_4") });
		d.txt = Text("txt", d.gameObject);
		return d;
	}

	static s_IntroBird Bird(string name, GameObject parent, s_IntroBird parentBird, float x, float y)
	{
		var b = Obj<s_IntroBird>(name, parent, x, y);
		b.parentBird = parentBird;
		Sprite(b.gameObject, "bird");
		Animator(b.gameObject).defaultClip = "intro_bird_fly";
		return b;
	}
}

/// <summary>Stands in for what intro_bg_1 animates besides its events: at NextShot the first story dialog fades out and the second in.</summary>
public class IntroShots : MonoBehaviour
{
	public GameObject hide, show;

	void NextShot()
	{
		hide.SetActive(false);
		show.SetActive(true);
	}
}
