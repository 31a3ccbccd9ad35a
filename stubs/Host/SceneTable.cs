// Stand-in for the game's scene files (Unity scenes are not rebuilt): for each scene the code loads by name, the named objects and the game's components it holds.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// The scene table. Each builder makes the objects the code finds (FindObjectOfType, Instance(), tags,
	/// transform.Find paths) and wires the fields that must point at one shared object; Awake runs after
	/// the builder returns, and the engine fills the other serialized fields with blank placeholders.
	/// </summary>
	public static class SceneTable
	{
		/// <summary>The maps of Scene_Map_N: stages 101 to 116, the rival map 200 and the time attack map 201.</summary>
		public static readonly int[] Maps = { 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 200, 201 };

		public static void RegisterAll()
		{
			SceneManager.RegisterScene("Title_New", BuildMain);
			SceneManager.RegisterScene("logo", () => Obj("Logo"));
			SceneManager.RegisterScene("TitleScene", BuildTitle);
			SceneManager.RegisterScene("maintitle", BuildTitle);
			SceneManager.RegisterScene("LogoScene2", () => Add<csLogoPlayer>("LogoPlayer"));
			SceneManager.RegisterScene("Splash", () => Add<Splash>("Splash").mVideoPlayer = Add<MyVideoPlayer>("VideoPlayer"));
			SceneManager.RegisterScene("SceneMapSelect_New", BuildMapSelect);
			foreach (int map in Maps)
			{
				int id = map;
				SceneManager.RegisterScene("Scene_Map_" + id, () => BuildMap(id));
			}
			SceneManager.RegisterScene("SceneBattle", BuildBattle);
			// Prefabs of the absent art that the code finds by type or indexes: the blank stand-in holds the component.
			Prefab<LoadingFade>("AB_Prefab/UI/LoadingPanel");
			Prefab<ShopInven>("AB_Prefab/UI/ShopInven_Panel");
			Prefab<DailyBonusEvent>("AB_Prefab/UI/DailyBonus_Panel");
			// The inventory's carousel items: the model goes under the first child (a lure item drops the second).
			foreach (string item in new[] { "ShopItemRod", "ShopItemLine", "ShopItemLure", "ShopItemReel" })
				foreach (string child in new[] { "Model_pos", "Model_old" }) Obj(child, Resources.Load<GameObject>("AB_Prefab/prefabs/ShopItem/" + item).transform);
		}

		// ---- helpers ----
		/// <summary>The game's one-of-a-kind components of the run, by type: fields of these types point at them.</summary>
		static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static GameObject Obj(string name, Transform parent = null, string tag = null)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			if (tag != null) go.tag = tag;
			return go;
		}

		static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
		{
			return Obj(name, parent, tag).AddComponent<T>();
		}

		/// <summary>A blank placeholder object (as the engine makes for absent art): it hands out the components asked of it.</summary>
		static GameObject Blank(string name, Transform parent)
		{
			GameObject go = Object.Instantiate(Resources.Load<GameObject>("Blank"));
			go.name = name;
			go.transform.SetParent(parent, false);
			return go;
		}

		/// <summary>A one-of-a-kind component: the fields of its type point at it.</summary>
		static T One<T>(T c) where T : Component
		{
			shared[c.GetType()] = c;
			return c;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static Component Shared(Type t)
		{
			foreach (var kv in shared)
				if (t.IsAssignableFrom(kv.Key) && kv.Value) return kv.Value;
			return null;
		}

		/// <summary>
		/// The parts the scene gives a component: each null field of one of the game's component types points at
		/// the shared one, or at a new blank object named after the field (which becomes the shared one of its type
		/// and gets its own parts).
		/// </summary>
		static void Parts(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(Fields))
			{
				Type t = f.FieldType;
				if (!Serialized(f) || f.GetValue(c) != null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.Assembly != typeof(GameMain).Assembly) continue;
				Component part = Shared(t);
				bool made = part == null;
				if (made) part = shared[t] = Blank(f.Name, c.transform).AddComponent(t);
				f.SetValue(c, part);
				if (made) Parts(part);
			}
		}

		/// <summary>
		/// As the scene's saved data would, for every component of the game in the scene's objects: each null field
		/// of a shared type points at the shared one, an array of objects is filled (Arrays), and each group of fields
		/// ([Serializable] class with object fields) gets an instance.
		/// </summary>
		static void Link()
		{
			var done = new HashSet<Component>();
			for (bool more = true; more; )
			{
				more = false;
				foreach (Component c in Object.FindObjectsOfType<Component>())
					if (c.GetType().Assembly == typeof(GameMain).Assembly && done.Add(c)) { LinkOne(c); more = true; }
			}
		}

		static void LinkOne(Component c)
		{
			Groups(c);
			Arrays(c, c.GetType(), c.transform);
			foreach (FieldInfo f in c.GetType().GetFields(Fields))
				if (Serialized(f) && f.GetValue(c) == null && typeof(Component).IsAssignableFrom(f.FieldType))
				{
					Component one = Shared(f.FieldType);
					if (one != null && one != c) f.SetValue(c, one);
				}
		}

		/// <summary>A field the scene leaves empty: a removed component reads as null and gets no placeholder.</summary>
		static T None<T>() where T : Component
		{
			T c = new GameObject(typeof(T).Name).AddComponent<T>();
			Object.DestroyImmediate(c.gameObject);
			return c;
		}

		/// <summary>Each null group of fields ([Serializable] class with object fields) gets an instance, its objects named after the fields.</summary>
		static void Groups(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null || !t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly != c.GetType().Assembly) continue;
				FieldInfo[] gfs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
				if (!Array.Exists(gfs, gf => typeof(Object).IsAssignableFrom(gf.FieldType) || gf.FieldType.IsArray && typeof(Object).IsAssignableFrom(gf.FieldType.GetElementType()))) continue;
				object g = Activator.CreateInstance(t);
				Transform parent = Obj(f.Name, c.transform).transform;
				foreach (FieldInfo gf in gfs)
				{
					Type gt = gf.FieldType;
					if (gf.GetValue(g) != null) continue;
					if (gt == typeof(GameObject)) gf.SetValue(g, Blank(gf.Name, parent));
					else if (gt == typeof(Transform)) gf.SetValue(g, Blank(gf.Name, parent).transform);
					else if (typeof(Component).IsAssignableFrom(gt) && !gt.IsAbstract) gf.SetValue(g, Shared(gt) ?? Blank(gf.Name, parent).AddComponent(gt));
				}
				Arrays(g, t, parent);
				f.SetValue(c, g);
			}
		}

		/// <summary>How many elements an array of objects or widgets has where the scene's own are absent.</summary>
		public const int ArrayLength = 8;

		/// <summary>The arrays whose length the code relies on (owner type and field).</summary>
		static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
		{
			{ "Friend_Panel.UI_FontText", 31 },
			{ "iTween_Result_Fish._CoinBucksTransformTarget", 4 },	// as many as its saved positions
			{ "iTween_Result_Fish._TransformTarget", 23 },
			{ "RF2UI_Control.BuffIconView_Grp", 3 },				// the reel, coin and lucky buffs
			{ "ShopInven.Inven_Scroll_Grid", 4 },					// rods, lines, lures, reels
		};

		/// <summary>
		/// The arrays the scene would have filled: a null array of objects or widgets gets its length, and each empty
		/// element a blank object named after the field; an array of the game's components is filled only where its
		/// length is known (set by the code or above).
		/// </summary>
		static void Arrays(object owner, Type type, Transform parent)
		{
			foreach (FieldInfo f in type.GetFields(Fields))
			{
				Type e = f.FieldType.GetElementType();
				if (!Serialized(f) || !f.FieldType.IsArray || !typeof(Object).IsAssignableFrom(e)) continue;
				var a = (Array)f.GetValue(owner);
				if (a == null)
				{
					bool known = lengths.TryGetValue(type.Name + "." + f.Name, out int n);
					a = Array.CreateInstance(e, known ? n : e.Assembly == typeof(GameMain).Assembly || e.IsAbstract ? 0 : ArrayLength);
					f.SetValue(owner, a);
				}
				for (int i = 0; i < a.Length; i++)
				{
					if (a.GetValue(i) != null) continue;
					GameObject go = Blank(f.Name + i, parent);
					a.SetValue(e == typeof(GameObject) || e == typeof(Object) ? go : e == typeof(Transform) ? go.transform : typeof(Component).IsAssignableFrom(e) && !e.IsAbstract ? go.AddComponent(e) : null, i);
				}
			}
		}

		/// <summary>A prefab's blank stand-in holding its component, with the arrays the code indexes.</summary>
		static T Prefab<T>(string path) where T : Component
		{
			T c = Resources.Load<GameObject>(path).GetComponent<T>();
			Arrays(c, typeof(T), c.transform);
			return c;
		}

		static GameObject[] Children(Transform parent, string prefix, int count)
		{
			var list = new GameObject[count];
			for (int i = 0; i < count; i++) list[i] = Blank(prefix + i, parent);
			return list;
		}

		// ---- Title_New: the first scene, GameMain and the UI root that stay for the whole run ----
		static void BuildMain()
		{
			// Loading this scene again starts the game over: the kept objects of the earlier start make way.
			foreach (GameMain old in Object.FindObjectsOfType<GameMain>()) Object.DestroyImmediate(old.gameObject);
			foreach (RF2UI_Control old in Object.FindObjectsOfType<RF2UI_Control>()) Object.DestroyImmediate(old.transform.root.gameObject);
			shared.Clear();

			GameObject main = Obj("GameMain");
			One(main.AddComponent<GameMain>());
			Object.DontDestroyOnLoad(main);
			One(Player.Instance());

			GameObject root = Obj("UI Root");
			Object.DontDestroyOnLoad(root);
			Transform rt = root.transform;
			RF2UI_Control ui = One(root.AddComponent<RF2UI_Control>());
			One(root.AddComponent<RF2Facebook_Json>());
			One(root.AddComponent<TournamentDataMgr>());
			ui.selectMapControl_old = None<SelectMapControl>();	// set when the map screen opens

			// The screen groups by index: 0 the top bar, 2 the battle gauges, 4 the side menu, 7 the map screen,
			// 8 prepare, 9 player info, 10 album, 11 inventory, 12 battle result, 13 the championship store.
			ui.Root_grp = Children(rt, "Root_grp", 14);
			ui.Root_Btn_grp = Children(rt, "Root_Btn_grp", 2);
			Obj("Meter_pos", Obj("Anchor_T", ui.Root_grp[2].transform).transform).AddComponent<VFX_MeterFlickAction>();
			Obj("-2_BackgroundWindow", ui.Root_grp[12].transform);
			Obj("ItemResult_Panel_Point", ui.Root_grp[12].transform);
			ui.Root_Menu_Bottom_SelectMap = Obj("Root_Menu_Bottom_SelectMap", ui.Root_grp[4].transform);
			Obj("Menu", ui.Root_Menu_Bottom_SelectMap.transform);
			ui.reel_pref_org = Children(Obj("Reels", rt).transform, "Reel_", 2);	// the reel models the inventory copies
			ui.reel_pref_org[0].transform.parent.gameObject.SetActive(false);
			Add<PlayerInfoUI>("PlayerInfo", ui.Root_grp[0].transform);
			ui.MemberShipGrp = One(Add<MemberShipMgr>("MemberShipGrp", ui.Root_grp[0].transform));

			// The managers and panels the code finds by type.
			var managers = new List<Component>();
			foreach (Type t in new[] { typeof(RF2UI_Popup_Control), typeof(TutorialMgr), typeof(EventManager), typeof(DailyAlbum), typeof(NoticeMgr),
				typeof(SpecialPackageMgr), typeof(PackageShopMgr), typeof(RechargePurchase), typeof(AquariumUI) })
				managers.Add(shared[t] = Blank(t.Name, rt).AddComponent(t));
			Parts(ui);
			foreach (Component m in managers) Parts(m);
			Link();
			// Screens that live in a group, which init() hides once everything has woken: prepare and the battle result.
			shared[typeof(Ready_Prepare)].transform.SetParent(ui.Root_grp[8].transform, false);
			shared[typeof(ResultFPandPT)].transform.SetParent(ui.Root_grp[12].transform, false);

			// The event popups stay hidden until their event is opened.
			EventManager ev = (EventManager)shared[typeof(EventManager)];
			foreach (Component p in new Component[] { ev.GoldFishPopup, ev.GoldBarPopup, ev.MarblePopup, ev.RoulettePopup, ev.BingoPopup }) p.gameObject.SetActive(false);
		}

		// ---- TitleScene / maintitle: the title and the login screen ----
		static void BuildTitle()
		{
			Add<Camera>("Title Camera", null, "MapCamera");
			GameObject title = Obj("Title", null, "TitleTag");
			title.AddComponent<Title>();

			GameObject login = Obj("Login", null, "CheckFBID");
			FaceBookID_Login_NGUI l = login.AddComponent<FaceBookID_Login_NGUI>();
			login.AddComponent<AudioSource>();
			Transform lt = login.transform;
			l.loginInfo = Add<UILabel>("loginInfo", lt);
			l.Login_Btn_grp = Obj("Login_Btn_grp", lt);
			foreach (string b in new[] { "Guest_Btn", "Kakao_Btn", "GooglePlus_Btn" }) LoginButton(l, b, l.Login_Btn_grp.transform);
			l.guestLoginLabel = Add<UILabel>("Label", l.Login_Btn_grp.transform.Find("Guest_Btn"));

			l.Login_Popup = Obj("Login_Popup", lt);
			Transform pt = l.Login_Popup.transform;
			l.Login_tween = pt.gameObject.AddComponent<TweenScale>();
			l.keepGuestPopup = Obj("keepGuestPopup", pt);
			l.Login_text = Add<UILabel>("Login_text", l.keepGuestPopup.transform);
			LoginButton(l, "2_positive_btn", l.keepGuestPopup.transform);
			LoginButton(l, "2_negative_btn", l.keepGuestPopup.transform);

			l.nickInputPopup = Obj("nickInputPopup", pt);
			Transform nt = l.nickInputPopup.transform;
			l.plzNickInputLabel = Add<UILabel>("plzNickInputLabel", nt);
			l.nickDesc = Add<UILabel>("nickDesc", nt);
			l.nickInput = Add<UIInput>("nickInput", nt);
			l.nickInput.label = Add<UILabel>("Label", l.nickInput.transform);
			l.nickErrorMsg = Add<UILabel>("nickErrorMsg", nt);
			LoginButton(l, "NickRegistBtn", nt);
			LoginButton(l, "CloseNickBtn", nt);
			Link();
		}

		/// <summary>A button wired to FaceBookID_Login_NGUI.OnClickBtn_Login, as the login screen's buttons are.</summary>
		static GameObject LoginButton(FaceBookID_Login_NGUI l, string name, Transform parent)
		{
			UIButtonMessage b = Add<UIButtonMessage>(name, parent);
			b.target = l.gameObject;
			b.functionName = "OnClickBtn_Login";
			return b.gameObject;
		}

		// ---- SceneMapSelect_New: the lobby ----
		static void BuildMapSelect()
		{
			Obj("MapSelect", null, "TagMapSelect");
			GameObject ui = Obj("SelectMapUI");
			SelectMapUI s = ui.AddComponent<SelectMapUI>();
			ui.AddComponent<AudioSource>();
			s.selectmapPanel = Add<SelectMapPanel>("SelectMapPanel", ui.transform);
			Parts(s.selectmapPanel);
			s.mapSnd = new AudioClip[0];
			SelectMapControl c = Add<SelectMapControl>("SelectMapControl");
			c.gameObject.AddComponent<AudioSource>();
			c.uiObject = ui;
			s.selectMapControl = c;
			Link();
		}

		// ---- Scene_Map_N: the map the battle is fought on ----
		static void BuildMap(int id)
		{
			One(Add<MapSetting>("Map_" + id, null, "MapObject"));
			Link();
		}

		// ---- SceneBattle: the fishing battle ----
		static void BuildBattle()
		{
			Transform rt = Obj("SceneRoot_Battle", null, "SceneRoot").transform;
			var managers = new List<Component> { Add<Camera>("Main Camera", rt, "MapCamera").gameObject.AddComponent<CameraManager>() };
			foreach (Type t in new[] { typeof(MapManager), typeof(GameData), typeof(StateManager), typeof(FishStateManager), typeof(BattleUI), typeof(FishManager),
				typeof(FishLineManager), typeof(RodManager), typeof(LureManager), typeof(SetTheHookMgr), typeof(FlickActionManager), typeof(ParticleManager), typeof(LiftAniManager) })
				managers.Add(Blank(t.Name, rt).AddComponent(t));
			foreach (Component m in managers) One(m);
			foreach (Component m in managers) Parts(m);
			Link();
		}
	}
}
