// Stand-in for the Unity scenes and prefabs: registers the three scenes and holds the helpers that build them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class GameScenes
{
	const float W = 640, H = 1136;

	public static void Register()
	{
		Host.RegisterScene("LoadingScene", BuildLoadingScene);
		Host.RegisterScene("MainMenuScene", BuildMainMenuScene);
		Host.RegisterScene("GameplayScene", BuildGameplayScene);
	}

	#region LoadingScene
	static void BuildLoadingScene()
	{
		var container = new GameObject("_PersistingContainer");
		container.AddComponent<SettingsManager>();

		// covers are looked up by name only, so blank sprites named after each book's folder do
		var fronts = container.AddComponent<BookFrontsLookupScript>();
		var data = (TextAsset)Resources.Load("PuzzleDefinitions/BookAndPagesDefinition");
		fronts.BookSprites = JsonConvert.DeserializeObject<List<ScrambleBookDefinition>>(data.text)
			.Select(b => new Sprite { name = BookPathHelper.GetBookImagePathWithoutFolder(b) }).ToArray();

		var interstitials = container.AddComponent<InterstitialAdController>();
		container.AddComponent<RewardsAdController>();
		var ui = container.AddComponent<UIManager>();
		ui.ToastCanvasGroup = Add<CanvasGroup>(container.transform, "Toast", 600, 100, 0, -400);
		ui.ToastCanvasGroup.alpha = 0;
		ui.ToastText = Add<Text>(ui.ToastCanvasGroup.transform, "ToastText", 600, 100);

		// pooled list items wait here unseen
		foreach (var pool in new[] { "BookSpawnContainer", "PageSpawnContainer", "PuzzleSpawnContainer" })
		{
			Add<CanvasGroup>(container.transform, pool).alpha = 0;
		}

		var loading = Add<LoadingScreenController>(null, "LoadingScreen", W, H);
		loading.InterstitialAdController = interstitials;
		Fill(loading);
		loading.SplashText.text = "Word Scramble";
	}
	#endregion

	#region Helpers
	static RectTransform Child(Transform parent, string name, float w = 0, float h = 0, float x = 0, float y = 0)
	{
		var rect = new GameObject(name).AddComponent<RectTransform>();
		if (parent != null)
		{
			rect.SetParent(parent, false);
		}
		rect.sizeDelta = new Vector2(w, h);
		rect.localPosition = new Vector3(x, y, 0);
		return rect;
	}

	static T Add<T>(Transform parent, string name, float w = 0, float h = 0, float x = 0, float y = 0) where T : Component
	{
		return (T)Add(typeof(T), parent, name, w, h, x, y);
	}

	static Component Add(Type type, Transform parent, string name, float w = 0, float h = 0, float x = 0, float y = 0)
	{
		var rect = Child(parent, name, w, h, x, y);
		return type == typeof(RectTransform) ? rect : rect.gameObject.AddComponent(type);
	}

	static Text Label(Transform parent, string name, string text, float x = 0, float y = 0)
	{
		var label = Add<Text>(parent, name, 500, 60, x, y);
		label.text = text;
		return label;
	}

	// a button with an Image; its label (when given) is a child Text, which Describe reads with the button
	static Button Btn(Transform parent, string name, string label, UnityAction onClick, float x = 0, float y = 0)
	{
		var button = Add<Button>(parent, name, 300, 80, x, y);
		button.gameObject.AddComponent<Image>();
		if (label != null)
		{
			Label(button.transform, "Label", label);
		}
		button.onClick.AddListener(onClick);
		return button;
	}

	static CanvasGroup Panel(Transform parent, string name, out RectTransform rect, float alpha = 1)
	{
		rect = Child(parent, name, W, H);
		var group = rect.gameObject.AddComponent<CanvasGroup>();
		group.alpha = alpha;
		return group;
	}

	static GridLayoutGroup Grid(Transform parent, string name, float w, float h, GridLayoutGroup.Constraint constraint, int count, float cellW, float cellH, float spacing)
	{
		var grid = Add<GridLayoutGroup>(parent, name, w, h);
		grid.constraint = constraint;
		grid.constraintCount = count;
		grid.cellSize = new Vector2(cellW, cellH);
		grid.spacing = new Vector2(spacing, spacing);
		grid.padding.left = 10;
		grid.padding.top = 10;
		return grid;
	}

	/// <summary>
	/// Gives each still empty public GameObject field of c, and each field of an engine or plug-in
	/// component type, a child named after the field (under `under`, default c's own object); only
	/// fields whose names start with prefix.
	/// </summary>
	static void Fill(Component c, Transform under = null, string prefix = "")
	{
		foreach (var field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			var type = field.FieldType;
			if (!field.Name.StartsWith(prefix) || (field.GetValue(c) as UnityEngine.Object) != null)
			{
				continue;
			}
			if (type == typeof(GameObject))
			{
				field.SetValue(c, Child(under ?? c.transform, field.Name).gameObject);
			}
			else if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Component).Assembly)
			{
				field.SetValue(c, Add(type, under ?? c.transform, field.Name));
			}
		}
	}

	static GameObject Prefab(Component root)
	{
		Host.MakePrefab(root.gameObject);
		return root.gameObject;
	}

	// the checkmark / play / lock marks of a list item, labelled so Describe tells them apart
	static void Marks(Image check, Image play, Image locked = null)
	{
		Label(check.transform, "Status", "Completed");
		Label(play.transform, "Status", "Play");
		if (locked != null)
		{
			Label(locked.transform, "Status", "Locked");
		}
	}
	#endregion
}
