using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example {
	/// <summary>
	/// The screen templates (Unity's screen prefabs): one for every screen name the scripts load,
	/// each with its manager and just the items its code looks up or binds, handed to the
	/// ScreenManager that loads it. Every item with a GUITexture gets its own 40 x 40 px cell of the
	/// 1280 x 800 screen, so a click on the centre of a button hits that button only; the two
	/// bottom rows are kept for the settings sliders, whose knobs move along them.
	/// </summary>
	public static partial class Screens {
		const int Columns = 32, Rows = 20, SliderRows = 2;
		const float Cell = 40f, RefWidth = 1280f, RefHeight = 800f;

		static int mCell;
		static int mTextCell;

		public static void Build(ScreenManager main, ScreenManager sub, ScreenManager subsub) {
			mCell = 0;
			mTextCell = 0;
			BuildMenus(main, sub);
			BuildGame(main);
			BuildPopUps(main, sub, subsub);
		}

		#region Helpers
		/// <summary>The next free cell's centre, in screen fractions (origin bottom-left).</summary>
		static Vector3 NextCell() {
			int cell = mCell++;
			if (cell >= Columns * (Rows - SliderRows)) {
				throw new System.InvalidOperationException("Screens: no free cell left");
			}
			return CellPos(cell % Columns, cell / Columns);
		}

		static Vector3 CellPos(int column, int row) {
			return new Vector3((column * Cell + Cell / 2f) / RefWidth, 1f - (row * Cell + Cell / 2f) / RefHeight, 0f);
		}

		static GameObject NewScreen(string name, ScreenManager manager) {
			GameObject screen = Engine.Template(name);
			manager._Screens.Add(screen);
			return screen;
		}

		/// <summary>A child of a template: parented first, so its components never wake in the template.</summary>
		static GameObject Child(GameObject parent, string name) {
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		static Texture2D Blank(string name) {
			Texture2D texture = new Texture2D(4, 4);
			texture.name = name;
			return texture;
		}

		static Texture2D[] Blanks(string name, int count) {
			return Numbered(null, name, count, (p, n) => Blank(n));
		}

		/// <summary>A GUITexture on its own cell: zero scale, so its rect is the 32 x 32 px inset.</summary>
		static GUITexture Place(GameObject go, Vector3 position) {
			go.transform.position = position;
			go.transform.localScale = Vector3.zero;
			GUITexture texture = go.AddComponent<GUITexture>();
			texture.texture = Blank(go.name);
			texture.pixelInset = new Rect(-16f, -16f, 32f, 32f);
			return texture;
		}

		static GUIItemButton Button(GameObject parent, string name) {
			GameObject go = Child(parent, name);
			GUITexture texture = Place(go, NextCell());
			GUIItemButton button = go.AddComponent<GUIItemButton>();
			button._texNormalState = (Texture2D)texture.texture;
			button._texHoverState = Blank(name + "Hover");
			button._texSelectedState = Blank(name + "Selected");
			button._texDisabledState = Blank(name + "Disabled");
			button._texLockedState = Blank(name + "Locked");
			return button;
		}

		static GUIItemImage Image(GameObject parent, string name) {
			GameObject go = Child(parent, name);
			Place(go, NextCell());
			return go.AddComponent<GUIItemImage>();
		}

		/// <summary>A plain GUITexture (no item), for the fields typed GUITexture.</summary>
		static GUITexture Plain(GameObject parent, string name) {
			return Place(Child(parent, name), NextCell());
		}

		/// <summary>A text item. Texts are never hit-tested, so they sit on a grid of their own.</summary>
		static GUIItemText Text(GameObject parent, string name, string text = "") {
			GameObject go = Child(parent, name);
			int cell = mTextCell++;
			go.transform.position = new Vector3((cell % 16) / 16f + 1f / 32f, 1f - ((cell / 16) % 32) / 32f - 1f / 64f, 1f);
			GUIText guiText = go.AddComponent<GUIText>();
			guiText.text = text;
			return go.AddComponent<GUIItemText>();
		}

		static GUIText Label(GameObject parent, string name, string text = "") {
			return Text(parent, name, text).GetComponent<GUIText>();
		}

		/// <summary>Items named name1..nameN, made by make.</summary>
		static T[] Numbered<T>(GameObject parent, string name, int count, Func<GameObject, string, T> make) {
			T[] items = new T[count];
			for (int i = 0; i < count; i++) {
				items[i] = make(parent, name + (i + 1));
			}
			return items;
		}

		static GUIItemText[] Texts(GameObject parent, string name, int count) {
			return Numbered(parent, name, count, (p, n) => Text(p, n));
		}

		static GUIText[] Labels(GameObject parent, string name, int count) {
			return Numbered(parent, name, count, (p, n) => Label(p, n));
		}

		static GUIItemImage[] Images(GameObject parent, string name, int count) {
			return Numbered(parent, name, count, Image);
		}

		static GUITexture[] Plains(GameObject parent, string name, int count) {
			return Numbered(parent, name, count, Plain);
		}

		/// <summary>The twelve ball buttons "BallCover 1" .. "BallCover 12" (ball selection and shop).</summary>
		static GUIItemButton[] BallCovers(GameObject parent) {
			return Numbered(parent, "BallCover ", 12, Button);
		}

		/// <summary>
		/// A score card's texts as the screens find them: "P_F_S" for player P's shot S of frame F
		/// (three shots in the last frame) and "P_t_F" for the running total.
		/// </summary>
		static List<GUIItemText> ScoreSlots(GameObject parent, int players) {
			List<GUIItemText> slots = new List<GUIItemText>();
			for (int p = 1; p <= players; p++) {
				for (int f = 1; f <= 10; f++) {
					for (int s = 1; s <= (f == 10 ? 3 : 2); s++) {
						slots.Add(Text(parent, p + "_" + f + "_" + s));
					}
					slots.Add(Text(parent, p + "_t_" + f));
				}
			}
			return slots;
		}
		#endregion
	}
}
