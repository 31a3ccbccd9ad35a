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
			SceneManager.RegisterScene("Splash", () =>	// the start-up clips (by screen shape) on the video player
			{
				Splash s = Add<Splash>("Splash");
				(s.mVideoPlayer = Add<MyVideoPlayer>("VideoPlayer")).gameObject.AddComponent<UnityEngine.Video.VideoPlayer>();
				s.clips_and = new[] { new UnityEngine.Video.VideoClip(), new UnityEngine.Video.VideoClip() };
			});
			SceneManager.RegisterScene("SceneMapSelect_New", BuildMapSelect);
			foreach (int map in Maps)
			{
				int id = map;
				SceneManager.RegisterScene("Scene_Map_" + id, () => BuildMap(id));
			}
			SceneManager.RegisterScene("SceneBattle", BuildBattle);
			// Prefabs of the absent art that the code finds by type or indexes: the blank stand-in holds the component.
			Prefab<LoadingFade>("AB_Prefab/UI/LoadingPanel");
			Prefab<LoadingTip>("AB_Prefab/UI/LoadingPanel").Tip_Group[2].AddComponent<ChanpionRankItem>();	// its tips show one of last week's champions
			// The battle's cast spot: its first child steps a highlight over five spots.
			VFX_CastingSpotMgr spots = Add<VFX_CastingSpotMgr>("Spots", Resources.Load<GameObject>("AB_Prefab/Battle/UI_CastSpot_new").transform);
			spots.targetArray = Array.ConvertAll(new int[5], i => Blank("Spot", spots.transform).AddComponent<VFX_CastingSpot>());
			// The inventory's tab panels (rods, lines, lures, reels) sit on its displays.
			ShopInven inven = Prefab<ShopInven>("AB_Prefab/UI/ShopInven_Panel");
			Type[] tabs = { typeof(InvenRod), typeof(InvenLine), typeof(InvenLure), typeof(InvenReel) };
			for (int i = 0; i < tabs.Length; i++) Arrays(inven.goDisplay[i].AddComponent(tabs[i]), tabs[i], inven.goDisplay[i].transform);
			for (int i = 0; i < tabs.Length; i++)	// a drag of a tab's carousel, or its spring once settled, picks the piece left in the middle
			{
				inven.Panel_Scroll_View[i].gameObject.AddComponent<UIScrollView>().onDragFinished = () => ShopInven.Instance.ChangedScrollBarValue();
				SpringPanel spring = inven.Panel_Scroll_View[i].gameObject.AddComponent<SpringPanel>();
				spring.onFinished = () => ShopInven.Instance.ChangedScrollBarValue();
				spring.enabled = false;
			}
			foreach (FieldInfo f in typeof(ShopInven).GetFields())	// the repair and upgrade effects tell the screen when they end
				if (f.Name.StartsWith("VFX_"))
				{
					GameObject fx = Blank(f.Name, inven.transform);
					fx.AddComponent(f.Name.EndsWith("repair") ? typeof(VFX_Repair) : typeof(VFX_Upgrade));
					f.SetValue(inven, fx);
				}
			DailyBonusEvent bonus = Prefab<DailyBonusEvent>("AB_Prefab/UI/DailyBonus_Panel");	// the attendance panel is shown when asked for;
			bonus.gameObject.AddComponent<TweenScale>().onFinished.Add(new EventDelegate(bonus, "OnFinishScale"));	// its opening scale ends by stamping the day
			bonus.gameObject.SetActive(false);
			ShopItemGears gear = Prefab<ShopItemGears>("AB_Prefab/prefabs/ShopItem/bShop_Item_gear_new");
			gear.labSoldOutTxt.transform.SetParent(gear.goSoldOutBtn.transform, false);	// "Sold out" shows on the sold-out button only
			gear.labBuyCount.transform.SetParent(gear.goBuyBtn.transform, false);	// and the next purchase's count on the buy button
			Prefab<PackageShopUI>("AB_Prefab/UI/PackageShop_Popup");	// the package shop and its rows
			Prefab<PackageShopItem>("AB_Prefab/prefabs/ShopItem/PackageShop_Item");
			// The gacha screen, with its prize reveal (which has parts of its own).
			GotchaUI gotcha = Prefab<GotchaUI>("AB_Prefab/UI/UI Root_prefab_Gotcha_new");
			Object.DestroyImmediate(gotcha.result.gameObject);	// the engine's blank one, too deep to get parts
			gotcha.result = Blank("result", gotcha.transform).AddComponent<GotchaResultUI>();
			gotcha.result.gameObject.AddComponent<BoxCollider>();	// the reveal is touched to go on
			Arrays(gotcha.result, typeof(GotchaResultUI), gotcha.result.transform);
			Transform upFx = Obj("UpgradeFX", gotcha.transform).transform;	// the upgrade effects' group, shown when the screen opens
			gotcha.result.rodUpgradeFX.transform.SetParent(upFx, false);
			gotcha.result.lineUpgradeFX.transform.SetParent(upFx, false);
			Prefab<GotchaListItem>("AB_Prefab/UI/Gotcha_Item_gear");	// a row of the odds list
			foreach (string row in new[] { "FishingFriendItem", "Recommend_item", "AddRequest_item" }) Prefab<FriendID>("AB_Prefab/prefabs/" + row);
			MailItem mail = Prefab<MailItem>("AB_Prefab/prefabs/InBox_Mail_item");
			mail.rewardMgr.labRewardCount = Blank("labRewardCount", mail.rewardMgr.transform).AddComponent<UILabel>();
			mail.receiveButtonMsg.name = "BTN_Receive_back_mail";	// the claim button holds the mail's index
			mail.inboxPindex = mail.receiveButtonMsg.gameObject.AddComponent<InboxPindex>();
			Prefab<InBox>("AB_Prefab/UI/Inbox_Panel");
			Prefab<PlyaerInfo_Panel2>("AB_Prefab/NrUI/12_playerInfo_Panel2");
			// The settings window: the coupon field's label, the wait block hidden, the Facebook row (text 17) that the server's flag shows, the sliders.
			Setting_Phone_Panel setting = Prefab<Setting_Phone_Panel>("AB_Prefab/Popup2/Setting_Phone_Panel");
			setting.couponInput.label = Add<UILabel>("Label", setting.couponInput.transform);
			setting.goWaitBlock.SetActive(false);
			setting.UI_FontText[17].transform.SetParent(Add<UIWidget>("FacebookRow", setting.transform).transform, false);
			setting.Popup_Setting_Phone_Panel.SoundControl[0].onChange.Add(new EventDelegate(setting, "SettingOnValueChange_Music"));	// the volume sliders
			setting.Popup_Setting_Phone_Panel.SoundControl[1].onChange.Add(new EventDelegate(setting, "SettingOnValueChange_SFX"));
			Prefab<NoticeItem>("AB_Prefab/prefabs/notice_item").mNoticeTexture.gameObject.AddComponent<BoxCollider>();	// a notice: its picture takes taps
			// The competition windows (rival league, time attack, championship) and their rows.
			RivalPopup rival = Prefab<RivalPopup>("AB_Prefab/Popup2/RivalPopup");
			rival.popupRoot = rival.gameObject;	// the window hides whole while its battle is prepared
			rival.mDraggablePanelReward = rival.descGrp.mDraggablePanel;	// the rules page lists the rewards in its own panel
			foreach (GameObject g in rival.ResultGrp.goParticle) g.AddComponent<Particle_firework>()._AudioSource.clip = new AudioClip();	// the season result's fireworks and their bang
			TimeAttackPopup ta = Prefab<TimeAttackPopup>("AB_Prefab/Popup2/TimeAttackPopup");
			ta.rankingGrp.root = ta.rankingGrp.root.transform.parent.gameObject;	// the ranking and reward pages: each whole group, hidden till opened
			ta.rewardInfoGrp.root = ta.rewardInfoGrp.root.transform.parent.gameObject;
			ta.rankingGrp.root.SetActive(false);
			ta.rewardInfoGrp.root.SetActive(false);
			ta.labNoRanking.transform.SetParent(ta.goEmptyRanking.transform, false);	// "no record" shows while the player has none
			ta.rankerInfo = new RankerInfo[3];	// the week's top three
			for (int i = 0; i < 3; i++)
			{
				Transform p = Obj("rankerInfo" + i, ta.transform).transform;
				ta.rankerInfo[i] = new RankerInfo { labLv = Add<UILabel>("labLv", p), labNickName = Add<UILabel>("labNickName", p), labRoundCount = Add<UILabel>("labRoundCount", p),
					labTime = Add<UILabel>("labTime", p), infoBtn = Blank("14_Info_btn" + (i + 1), p), texProfile = Blank("texProfile", p).AddComponent<UITexture>() };
			}
			Prefab<ChampionShipPopup>("AB_Prefab/Popup2/ChampionShipPopup");
			Prefab<RivalRankItem>("AB_Prefab/prefabs/RivalRankItem");
			Prefab<RivalRewardItem>("AB_Prefab/prefabs/RivalRewardItem");
			Prefab<TimeAttackRewardItem>("AB_Prefab/prefabs/TimeAttackRewardItem");
			Prefab<TournamentResultItem>("AB_Prefab/prefabs/TournamentResultItem");
			Prefab<ChanpionRankItem>("AB_Prefab/prefabs/ChampionShipItem");
			// An aquarium slot: each state's labels sit in its group (with a fish, empty, not open); "finish now" and its price on its button.
			AquariumItem slot = Prefab<AquariumItem>("AB_Prefab/prefabs/Aquarium_Item");
			slot.infish_QuickDoneBtn.transform.SetParent(slot.goFront.transform, false);
			foreach (FieldInfo f in typeof(AquariumItem).GetFields())
				if (f.GetValue(slot) is UILabel l) l.transform.SetParent((f.Name.StartsWith("infish_labQuickDone") ? slot.infish_QuickDoneBtn : f.Name.StartsWith("infish") ? slot.goFront : f.Name.StartsWith("empty") ? slot.goEmpty : slot.goNotOpen).transform, false);
			// The fish album: a row per fish from its template, the model two levels under FishPoint; the ranking popup is made when asked for.
			FishAlbum_Panel album = Prefab<FishAlbum_Panel>("AB_Prefab/prefabs/13_FishAlbum_Panel");
			album.mScrollView.TemplatePrefab = Prefab<AlbumItem>("AB_Prefab/prefabs/AlbumItem").gameObject;
			Obj("Model", Obj("Pivot", album.FishPoint.transform).transform);
			Object.DestroyImmediate(album.rankingPopupScript.gameObject);
			Prefab<AlbumRankPopup>("AB_Prefab/Popup2/AlbumRank");
			Prefab<iTween_Result>("AB_Prefab/UI/itemResult_Panel");	// the result of a caught item (ids 900 and up)
			Prefab<MapFishInfo>("AB_Prefab/Popup2/MapFishInfo");	// a map's spot album, its reward icons by kind
			// The fish models (Data/FishData/Fish, prefab name 11th): the model is the prefab's first child; FishMaterial keeps its materials.
			foreach (object row in FileIO.Instance().loadJsonDataTxt("Data/FishData/Fish").Values)
			{
				GameObject model = Blank("Model", Prefab<FishMaterial>("AB_Prefab/Fish_prefab/" + ((List<object>)row)[10]).transform);
				model.transform.SetAsFirstSibling();
				model.AddComponent<Animation>().clip = new AnimationClip { name = "F_Battle_T1", length = 1f };	// its fight clip, whose third part names its jump
				Children(model.transform, "Bone", 2);	// the line is tied to the second
			}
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
				if (!Serialized(f) || f.GetValue(c) != null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.Assembly != typeof(GameMain).Assembly
					|| t == typeof(UIDraggablePanel2)) continue;	// a widget built with the game: each field has its own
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

		/// <summary>A tween on the object whose end calls the method; the object starts hidden, so the tween plays each time it is shown.</summary>
		static T Tween<T>(GameObject go, MonoBehaviour target, string method) where T : UITweener
		{
			if (go.GetComponent<Replay>() == null) go.AddComponent<Replay>();
			T t = go.AddComponent<T>();
			t.duration = 0.2f;
			t.onFinished.Add(new EventDelegate(target, method));
			go.SetActive(false);
			return t;
		}

		/// <summary>Plays the object's tweens from their start whenever it is shown (a finished tween stays off).</summary>
		sealed class Replay : MonoBehaviour
		{
			void OnEnable() { foreach (UITweener t in GetComponents<UITweener>()) { t.ResetToBeginning(); t.enabled = true; } }
		}

		/// <summary>An event at the end of an Animation's clip (the engine's stand-in plays no events): sends the message when the played clip ends.</summary>
		sealed class ClipEnd : MonoBehaviour
		{
			public string message;
			bool playing;
			void Update() { bool now = GetComponent<Animation>().isPlaying; if (playing && !now) SendMessage(message); playing = now; }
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
			{ "BingoEventPopup.bingoItems", BingoEvent.BOARD_SIZE },	// a board's squares
			{ "DailyMissionEvent.missionItem", 8 },					// the day's seven missions and the all-missions one
			{ "Friend_Panel.UI_FontText", 31 },
			{ "Friend_Panel.recommandListItems", 5 },				// the recommended players' slots
			{ "InBox.UI_FontText", 15 },
			{ "Setting_Phone_Panel.UI_FontText", 24 }, { "Setting_Phone_Panel.LangActive", 12 },	// the Setting texts; a mark per language
			{ "iTween_Result_Fish._CoinBucksTransformTarget", 4 },	// as many as its saved positions
			{ "iTween_Result._CoinBucksTransformTarget", 4 },
			{ "iTween_Result_Fish._TransformTarget", 23 }, { "iTween_Result_Fish._AlphaTarget", 11 },	// its fades: 8 the daily album, 9 the gold fish, 10 the bingo ticket
			{ "AlbumRankPopup.rankingItem", 6 },					// the top five and the player
			{ "Popup_Reward.UI_FontText", 4 },						// the Reward texts
			{ "RF2UI_Control.BuffIconView_Grp", 3 },				// the reel, coin and lucky buffs
			{ "ShopInven.Inven_Scroll_Grid", 4 },					// rods, lines, lures, reels
			{ "SetTheHookMgr.GaugeGet", 3 }, { "TUTO_FEVER_GAUGE.GaugeGet", 3 },	// the set-the-hook point effects (used in turn; the fever tutorial's three)
			{ "BuyItemWindow.ItemSlot", 5 },						// as the prepare window's
			{ "RouletteRewardInfoGrp.item", 5 }, { "BingoHowToGrp.ticketInfo", 3 },	// the roulette's finish rewards; the bingo tickets' odds
			{ "RoadPoint.goBg", 2 }, { "RoadPoint.goStatus", 5 },	// a road point's backgrounds (the current stage's second) and its states
			{ "PrepareWindow_New.ItemSlot", 5 },					// the consumables 408-410 and the quick items 417, 418
			{ "MembershipPopup.labLocalize", 9 },
			{ "ChampionShipPopup.localLabel", 11 }, { "LoadingTip.Tip_Group", 3 }, { "LoadingTip.Item_Icon", 12 },	// the championship texts; the tips: normal, item, champion
			{ "InvenRod.labLocaliizeText", 15 }, { "InvenLine.labLocaliizeText", 16 }, { "InvenLure.labLocaliizeText", 11 },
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

		/// <summary>A prefab's blank stand-in holding its component, with its groups of fields and the arrays the code indexes.</summary>
		static T Prefab<T>(string path) where T : Component
		{
			T c = Resources.Load<GameObject>(path).GetComponent<T>();
			Groups(c);
			Arrays(c, typeof(T), c.transform);
			return c;
		}

		static GameObject[] Children(Transform parent, string prefix, int count)
		{
			var list = new GameObject[count];
			for (int i = 0; i < count; i++) list[i] = Blank(prefix + i, parent);
			return list;
		}

		// ---- Title_New: the scene after the logo, GameMain and the UI root that stay for the whole run ----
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
			ui.Root_Menu_Bottom_SelectMap = Add<UIPlayTween>("Root_Menu_Bottom_SelectMap", ui.Root_grp[4].transform).gameObject;	// slides with the lobby
			Add<EtcButton2>("EtcButton", Obj("Menu", ui.Root_Menu_Bottom_SelectMap.transform).transform);	// the side menu: settings, attendance, notices
			ui.reel_pref_org = Children(Obj("Reels", rt).transform, "Reel_", 2);	// the reel models the inventory copies
			ui.reel_pref_org[0].transform.parent.gameObject.SetActive(false);
			ui.mReelData = Obj("ReelData", rt);	// the reel skins (800 + place): the second adds power
			Add<ReelData>("Reel_0", ui.mReelData.transform);
			ReelData silver = Add<ReelData>("Reel_1", ui.mReelData.transform);
			silver.bucks = 20;
			silver.powerPlus = 5;
			PlayerInfoUI info = Add<PlayerInfoUI>("PlayerInfo", ui.Root_grp[0].transform);
			foreach (string lb in new[] { "lb_Coin", "lb_Bucks", "lb_Rings" })	// the amounts read 0 until the player's differ
			{
				UILabel l = Add<UILabel>(lb, info.transform);
				l.text = "0";
				typeof(PlayerInfoUI).GetField(lb).SetValue(info, l);
			}
			ui.MemberShipGrp = One(Add<MemberShipMgr>("MemberShipGrp", ui.Root_grp[0].transform));
			MemberShipMgr ms = ui.MemberShipGrp;	// the join button's texts, and the remaining time shown to a member
			ms.sprMembershipBtn = Obj("sprMembershipBtn", ms.transform);
			ms.labNoMemberTxt = Add<UILabel>("labNoMemberTxt", ms.sprMembershipBtn.transform);
			ms.labTapTxt = Add<UILabel>("labTapTxt", ms.sprMembershipBtn.transform);
			ms.labRemainTime = Add<UILabel>("labRemainTime", (ms.sprMebershipRemain = Add<UISprite>("sprMebershipRemain", ms.transform)).transform);

			// The managers and panels the code finds by type.
			var managers = new List<Component>();
			foreach (Type t in new[] { typeof(RF2UI_Popup_Control), typeof(TutorialMgr), typeof(EventManager), typeof(DailyAlbum), typeof(NoticeMgr),
				typeof(SpecialPackageMgr), typeof(PackageShopMgr), typeof(RechargePurchase), typeof(AquariumUI), typeof(GetItemUI) })
				managers.Add(shared[t] = Blank(t.Name, rt).AddComponent(t));
			RF2UI_Popup_Control pc = (RF2UI_Popup_Control)shared[typeof(RF2UI_Popup_Control)];
			pc.Popup_Account = Add<AccountMgr>("Popup_Account", pc.transform).gameObject;	// the account link popup
			TournamentRankingPopup tr = Add<TournamentRankingPopup>("Popup_TournementRanking_Panel", pc.transform);	// the tournament ranking and its rows
			pc.Popup_TournementRanking_Panel.Root = tr.gameObject;
			(tr.mScrollView = Add<UIDraggablePanel2>("mScrollView", tr.transform)).TemplatePrefab = Prefab<TournamentRakingItem>("AB_Prefab/prefabs/TournamentRakingItem").gameObject;
			Parts(ui);
			foreach (Component m in managers) Parts(m);
			Link();
			foreach (PrepareItem slot in ui.Prepare_grp.m_PrepareWindow.ItemSlot) slot.prepareWindow = ui.Prepare_grp.m_PrepareWindow;	// the item slots are the prepare window's
			foreach (PrepareItem slot in ui.buyItemWindow.ItemSlot) slot.prepareWindow = None<PrepareWindow_New>();	// the battle's buy window's slots are its own (a tap moves its focus)
			((GetItemUI)shared[typeof(GetItemUI)]).result.gameObject.AddComponent<BoxCollider>();	// the got-item window takes taps (it starts closed)
			// Screens that live in a group, which init() hides once everything has woken: prepare and the battle result.
			shared[typeof(Ready_Prepare)].transform.SetParent(ui.Root_grp[8].transform, false);
			ui.Prepare_grp.m_PrepareWindow.transform.parent.SetParent(ui.Root_grp[8].transform, false);	// the prepare window and its start buttons
			shared[typeof(ResultFPandPT)].transform.SetParent(ui.Root_grp[12].transform, false);
			WinGrp board = ui.rival_Manager.rivalBattleWinLose.win_grp;	// the rival win/lose board: each side's labels
			foreach (string side in new[] { "myInfo", "otherInfo" })
			{
				Transform p = Obj(side, board.Root.transform.parent).transform;
				typeof(WinGrp).GetField(side).SetValue(board, new UserInfo { labLevel = Add<UILabel>("labLevel", p), labNickName = Add<UILabel>("labNickName", p),
					picture = Add<UITexture>("picture", p), labGetPoint = Add<UILabel>("labGetPoint", p), labGetGotchaPoint = Add<UILabel>("labGetGotchaPoint", p) });
			}
			// The board plays as its prefab wires it, each tween's end calling the next step: it scales in, lights a lamp per
			// fish on each side, opens each side's round text, moves the boards, then spreads the win wings or shows the lose or
			// draw text (in the lose panel); its effect's end lets it close. Each part starts hidden and plays when shown.
			RivalBattlFinalResult fr = ui.rival_Manager.rivalBattleWinLose;
			Transform bp = board.Root.transform.parent;
			Tween<TweenScale>(board.Root, fr, "OnFinishBoardScale");
			board.myFishCount = Array.ConvertAll(new int[12], i => new FishCuontLight { go = Tween<TweenAlpha>(Add<TweenScale>("myFish" + i, bp).gameObject, fr, "OnFinishMyLightOn").gameObject });
			board.otherFishCount = Array.ConvertAll(new int[12], i => new FishCuontLight { go = Tween<TweenAlpha>(Add<TweenScale>("otherFish" + i, bp).gameObject, fr, "OnFinishOtherLightOn").gameObject });
			foreach (GameObject g in new[] { board.myRoundTxtInfo, board.otherRoundTxtInfo }) Tween<TweenScale>(g, fr, "OnFinishOpenRoundInfo");
			board.myBoardTP.onFinished.Add(new EventDelegate(fr, "OnFinishMoveBoard"));
			board.myBoardTP.enabled = board.otherBoardTP.enabled = false;
			Tween<TweenScale>(board.goWinOn, fr, "StartWingAni");
			board.sprWingLeft = Array.ConvertAll(new int[8], i => Add<UISprite>("wing", Obj("wingLeft" + i, bp).transform));
			board.sprWingRight = Array.ConvertAll(new int[8], i => Add<UISprite>("wing", Obj("wingRight" + i, bp).transform));
			board.goLoseOn.SetActive(false);
			board.goLoseTxt.transform.SetParent(board.goLoseOn.transform, false);
			board.goDrawTxt.transform.SetParent(board.goLoseOn.transform, false);
			Tween<TweenScale>(board.goLoseTxt, fr, "StartLoseEff");
			Tween<TweenScale>(board.goDrawTxt, fr, "StartDrawEff");
			ui.Prepare_grp.go_btn_gofishing.name = "8_GoCoins_btn";	// the prepare window's start buttons (normal, rival)
			ui.Prepare_grp.go_btn_gofishing_rival.name = "8_GoCoins_btn_rival";
			// The store's tabs sit in its panel, each tab with its list (the gear tabs with their timer and equipped gear).
			RechargePurchase rp = (RechargePurchase)shared[typeof(RechargePurchase)];
			rp.Recharge_Panel = Obj("Recharge_Panel", rp.transform);
			foreach (string tab in new[] { "Bucks:transformBucks", "Coins:transformCoin", "Energy:transformEnergy", "Rod:transformRod:labTimerRod:equipRod_grp", "Line:transformLine:labTimerLine:equipLine_grp" })
			{
				string[] w = tab.Split(':');
				GameObject g = Obj("Grp_" + w[0], rp.Recharge_Panel.transform);
				typeof(RechargePurchase).GetField("Grp_" + w[0]).SetValue(rp, g);
				typeof(RechargePurchase).GetField(w[1]).SetValue(rp, Obj(w[1], g.transform).transform);
				if (w.Length > 2) { rp.transform.Find(w[3]).SetParent(g.transform, false); typeof(RechargePurchase).GetField(w[2]).SetValue(rp, Add<UILabel>(w[2], g.transform)); }
			}

			// The friend request row and the inbox rows are prefabs, not scene objects; the request rows and the recommended players' slots are recommendations,
			// the slots in their grid on the add-friend tab.
			Friend_Panel fp = (Friend_Panel)shared[typeof(Friend_Panel)];
			(fp.addRequestPrefab = Resources.Load<GameObject>("AB_Prefab/prefabs/AddRequest_item")).GetComponent<FriendID>().friendType = Friend_Type.RecommandFriend;
			fp.recommandGrid = Add<UIGrid>("recommandGrid", fp.friendTabs[2].transform);
			foreach (FriendID row in fp.recommandListItems) { row.friendType = Friend_Type.RecommandFriend; row.transform.SetParent(fp.recommandGrid.transform, false); }
			FriendEvent fe = (FriendEvent)shared[typeof(FriendEvent)];
			fe.pref_InBox_Mail = Resources.Load<GameObject>("AB_Prefab/prefabs/InBox_Mail_item");
			fe.pref_InBox_Receive = Resources.Load<GameObject>("AB_Prefab/prefabs/InBox_Receive_item");
			// The other closed windows stay hidden until opened (an open one takes the battle's touches); no package shop is open.
			DailyMissionEvent dm = ui.mDailyMissionEvent;
			DailyAlbum da = (DailyAlbum)shared[typeof(DailyAlbum)];
			AquariumUI aqu = (AquariumUI)shared[typeof(AquariumUI)];
			foreach (GameObject g in new List<GameObject>(fe.Friend_Panel_Popup) { (dm.DailyMission_Panel = Blank("DailyMission_Panel", dm.transform)), (da.DailyAlbumPanel = Blank("DailyAlbumPanel", da.transform)), ui.buyItemWindow.gameObject, aqu.mAquaDetail.gameObject, (aqu.goAquariumPanel = Blank("goAquariumPanel", aqu.transform)) }) g.SetActive(false);
			foreach (FieldInfo f in typeof(DailyAlbum).GetFields())	// the album's labels and the aquarium's fish count are their panels'
				if (f.FieldType == typeof(UILabel)) f.SetValue(da, Add<UILabel>(f.Name, da.DailyAlbumPanel.transform));
			aqu.labFishCount = Add<UILabel>("labFishCount", aqu.goAquariumPanel.transform);
			((PackageShopMgr)shared[typeof(PackageShopMgr)]).packageShopUI = None<PackageShopUI>();
			SpecialPackageMgr sp = (SpecialPackageMgr)shared[typeof(SpecialPackageMgr)];	// the special offer opens when its check answers; its item is a prefab
			(sp.PackagePopupPanel = Add<UIPanel>("PackagePopupPanel", sp.transform)).gameObject.SetActive(false);
			Object.DestroyImmediate(sp.specialPackageItem.gameObject);
			// The tutorials by number (0 to 18), each with its end flag and its steps, and the copies of the buttons they point at.
			TutorialMgr tm = (TutorialMgr)shared[typeof(TutorialMgr)];
			tm.tutorials = Array.ConvertAll(TutorialSteps, t => new TUTO_DATA { step_data = Array.ConvertAll(t.Split(' '), s =>
			{
				int[] v = Array.ConvertAll(s.Split(','), int.Parse);
				return new TUTO_Action { action = v[0], bg_kind = v[1], dialogue_num = v[2], next_num = v[3] };
			}) });
			foreach (string b in new[] { "7_Btn_Road", "15_Enter_btn" }) Add<BoxCollider>(b, tm.transform);
			tm.goTutorialPanel = Obj("goTutorialPanel", tm.transform);	// the tutorial's panel holds its backgrounds, each talk on the background its steps show it on
			foreach (GameObject bg in tm.goBGs) { bg.SetActive(false); bg.transform.SetParent(tm.goTutorialPanel.transform, false); }
			tm.labTalk0 = Add<UILabel>("labTalk0", tm.goBGs[0].transform);
			tm.labTalk4 = Add<UILabel>("labTalk4", tm.goBGs[4].transform);
			tm.labTalk23 = Add<UILabel>("labTalk23", tm.goBGs[6].transform);
			Tween<TweenAlpha>(tm.goBGs[6], tm.goBGs[6].AddComponent<TutorialAniEvent>(), "OnFinishAni");	// the crazy tutorials' panel: its fade's end lets the talk go on
			RoadPoint point = Add<RoadPoint>("Point_1", tm.goBGs[2].transform);	// the road's first stage, shown by the road step
			point.bIsTutorialPoint = true;
			Arrays(point, typeof(RoadPoint), point.transform);
			tm.trRoadPoint = point.transform;
			// The crazy guard's marks scale in when shown: the gauge's end opens the block window (and the crazy tutorial),
			// the rage's and the block's ends settle the guard.
			CrazyIndicate ci = ui.TensionGague_grp.crazyIndicator;
			ci.goCrazyGauge = Tween<TweenScale>(Blank("goCrazyGauge", ci.transform), ci, "FinishScaleGauge").gameObject;
			ci.goCrazy = Tween<TweenScale>(Blank("goCrazy", ci.transform), ci, "FinishScaleCrazy").gameObject;
			ci.goCrazyBlock = Tween<TweenScale>(Blank("goCrazyBlock", ci.transform), ci, "FinishCancelDone").gameObject;
			// The fight's quick items: each item's group holds its icon (the button), its price and its count.
			BattleQuickItem qi = ui.TensionGague_grp.QuickItemSlot;
			Transform pw = (qi.PowerItem = Obj("PowerItem", qi.transform)).transform;
			qi.sprPowerIcon = Blank("102_Power_btn", pw).AddComponent<UISprite>();
			qi.labPowerPrice = Add<UILabel>("labPowerPrice", (qi.goPowerCost = Obj("goPowerCost", pw)).transform);
			qi.labPowerItemCount = Add<UILabel>("labPowerItemCount", (qi.goPowerFree = Obj("goPowerFree", pw)).transform);
			qi.labPowerFreeText = Add<UILabel>("labPowerFreeText", qi.goPowerFree.transform);
			Transform hk = (qi.QuickHookItem = Obj("QuickHookItem", qi.transform)).transform;
			qi.sprSetTheHookIcon = Blank("102_Hook_btn", hk).AddComponent<UISprite>();
			qi.labHookPrice = Add<UILabel>("labHookPrice", (qi.goQuickHookCost = Obj("goQuickHookCost", hk)).transform);
			qi.labQuickHookItemCount = Add<UILabel>("labQuickHookItemCount", (qi.goQuickHookFree = Obj("goQuickHookFree", hk)).transform);
			qi.labQuickHookFreeText = Add<UILabel>("labQuickHookFreeText", qi.goQuickHookFree.transform);
			// The event popups stay hidden until their event is opened.
			EventManager ev = (EventManager)shared[typeof(EventManager)];
			foreach (Component p in new Component[] { ev.GoldFishPopup, ev.GoldBarPopup, ev.MarblePopup, ev.RoulettePopup, ev.BingoPopup }) p.gameObject.SetActive(false);
			// A ticket square's goals in the bingo popup's target panel: one per ticket kind.
			ev.BingoPopup.targetItem = Array.ConvertAll(new int[3], i =>
			{
				Transform t = Obj("targetItem" + i, ev.BingoPopup.transform).transform;
				return new TargetItem { root = t.gameObject, redDot = Blank("redDot", t), sprTicket = Add<UISprite>("sprTicket", t), labCount = Add<UILabel>("labCount", t), goDone = Blank("goDone", t) };
			});
			// The board game: its 20 squares round a 6 x 6 board's edge; the dice's clip ends with DiceAni's event (the piece moves),
			// and the piece's pass and stop marks play when shown, ending by moving it on.
			MarbleEventPopup mp = ev.MarblePopup;
			mp.vecPos = new Vector2[20];
			for (int i = 0; i < 20; i++) { int k = i % 5; mp.vecPos[i] = 80f * new[] { new Vector2(k, 0), new Vector2(5, k), new Vector2(5 - k, 5), new Vector2(0, 5 - k) }[i / 5]; }
			(mp.diceAnimation = Add<Animation>("diceAnimation", mp.transform)).clip = new AnimationClip { name = "dice", length = 0.5f };
			mp.diceAnimation.gameObject.AddComponent<DiceAni>();
			mp.diceAnimation.gameObject.AddComponent<ClipEnd>().message = "EndAni";
			for (int i = 1; i < 3; i++) Tween<TweenScale>(mp.goPositionState[i], mp, "EndMoveAni");
		}

		/// <summary>Each tutorial's steps: "action,background,help text (Data/Help/),next step" (-1 ends). 0 leads the first visit
		/// along the road to stage 1 (talk, road button, road, stage point, talk, start button) and 10 to the quest's stage;
		/// 7 and 11 pause the battle at the crazy guard; the others are one talk.</summary>
		static readonly string[] TutorialSteps =
		{
			"1,0,0,1 2,1,0,2 0,0,2,3 3,2,0,4 5,4,4,5 6,5,0,-1", "1,0,10,-1", "1,0,20,-1", "1,0,30,-1", "1,0,40,-1", "1,0,50,-1", "1,0,60,-1",
			"57,6,70,1 58,6,71,-1", "1,0,80,-1", "1,0,90,-1", "2,1,0,1 0,0,101,2 3,2,0,3 6,5,0,4 0,-1,0,-1", "57,6,110,1 58,6,111,-1",
			"1,0,120,-1", "1,0,130,-1", "1,0,140,-1", "1,0,150,-1", "1,0,160,-1", "1,0,170,-1", "1,0,180,-1",
		};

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
			(s.selectmapPanel.bgTweenAlpha = Add<TweenAlpha>("bgTweenAlpha", s.selectmapPanel.transform)).onFinished.Add(new EventDelegate(s.selectmapPanel, "OnFinishFade"));	// the road shows once the lobby has faded
			// The quest road: a point per stage in groups of ten named by their first stage (RoadPoint reads its index from the
			// names), higher stages further up; they wake together once the last is in place.
			RoadGrp road = s.selectmapPanel.roadGrp;
			road.goStageGrp.SetActive(false);
			for (int i = 0; i < SelectMapPanel.MAX_STAGE; i++)
			{
				Transform group = i % 10 == 0 ? Obj(i.ToString(), road.goStageGrp.transform).transform : road.lastStage.transform.parent;
				RoadPoint p = Add<RoadPoint>("Point_" + (i % 10 + 1), group);
				p.transform.localPosition = new Vector3(0, 60 * i, 0);
				Arrays(p, typeof(RoadPoint), p.transform);
				road.lastStage = p.gameObject;
			}
			road.goStageGrp.SetActive(true);
		}

		// ---- Scene_Map_N: the map the battle is fought on ----
		static void BuildMap(int id)
		{
			MapSetting m = One(Add<MapSetting>("Map_" + id, null, "MapObject"));
			m.mapIndex = id;
			m.gameObject.AddComponent<AudioSource>();
			Add<Camera>("Main Camera", m.transform, "MapCamera").gameObject.AddComponent<CameraControl>();
			Link();
		}

		// ---- SceneBattle: the fishing battle ----
		static void BuildBattle()
		{
			GameObject root = Blank("SceneRoot_Battle", null);
			root.tag = "SceneRoot";
			Transform rt = root.transform;
			var managers = new List<Component> { Add<Animation>("CameraRig", rt).gameObject.AddComponent<CameraManager>() };
			foreach (Type t in new[] { typeof(MapManager), typeof(Fish_Preview), typeof(GameData), typeof(StateManager), typeof(FishStateManager), typeof(BattleUI), typeof(FishManager),
				typeof(FishLineManager), typeof(RodManager), typeof(LureManager), typeof(SetTheHookMgr), typeof(FlickActionManager), typeof(ParticleManager), typeof(LiftAniManager) })
				managers.Add(Blank(t.Name, rt).AddComponent(t));
			managers.Add(managers.Find(m => m is LureManager).gameObject.AddComponent<lureControl>());	// the lure's control sits on LureManager's body
			foreach (Component m in managers) One(m);
			foreach (Component m in managers) Parts(m);
			Link();
			LiftAniManager lift = (LiftAniManager)shared[typeof(LiftAniManager)];	// the landed fish is lifted for two seconds before the result
			(lift.RootAni = Blank("RootAni", lift.transform).AddComponent<Animation>()).AddClip(new AnimationClip { length = 2f }, "F_Lift_Ani_CamAndSpawnPoint");
			lift.FishLift_small_group = Obj("FishLift_small_group", lift.transform).transform;	// its lifted models, by fish id
			foreach (object id in FileIO.Instance().loadJsonDataTxt("Data/FishData/Fish").Keys) Obj("FL_" + id.ToString().PadLeft(2, '0'), lift.FishLift_small_group);
			FishManager fm = (FishManager)shared[typeof(FishManager)];	// no fish object is shown until the game sets one
			fm.fishObject = Obj("fishObject");
			Object.DestroyImmediate(fm.fishObject);
			RodManager rm = (RodManager)shared[typeof(RodManager)];	// the rod is left empty too: the game loads the equipped one
			rm.rodObject = Obj("rodObject");
			Object.DestroyImmediate(rm.rodObject);
			// The hooked fish's mood: a range per fish level (0-6), frames per step and the steps of each pattern.
			FishStateManager fs = (FishStateManager)shared[typeof(FishStateManager)];
			fs.stateRange = Array.ConvertAll(new int[7], i => new Vector2(30 + 5 * i, 60 + 5 * i));
			fs.timePattern = new[] { new Vector3(30, 60, 30), new Vector3(60, 30, 60), new Vector3(45, 45, 45), new Vector3(20, 40, 60) };
			fs.statePattern = new[] { new Vector3(10, -10, 0), new Vector3(-10, 10, 0), new Vector3(20, -10, -10), new Vector3(-20, 10, 10), new Vector3(15, 0, -15) };
			// The battle camera under its pivot: the loading zoom and the fish zooms turn it.
			Fish_Preview fp = (Fish_Preview)shared[typeof(Fish_Preview)];
			fp.CameraPivot = Blank("CameraPivot", fp.transform).transform;
			Blank("Camera", fp.CameraPivot);
			// The battle's banners (the swipe sign, the catch, the fever's set-the-hook sign): each tween ends in TweenAniEvent.ShowOff,
			// which hides it and goes on (the tutorial's next step; the flick).
			foreach (string b in new[] { "Swipe_v01", "Sucess_grp_new", "SetTheHook_grp_new" })
			{
				GameObject banner = rt.Find("UI Root_prefab_Reel").Find("AniText_Panel").Find(b).gameObject;
				TweenAniEvent te = banner.AddComponent<TweenAniEvent>();
				te.TweenA = new[] { Tween<TweenAlpha>(banner, te, "ShowOff") };
				te.TweenS = new TweenScale[0]; te.TweenP = new TweenPosition[0]; te.TweenC = new TweenColor[0];
				te._SFXclip = new[] { new AudioClip() };
			}
			fp.fish_jumpAni = new[] { new AnimationClip { name = "F_Jump_Ani_T1", length = 1.5f } };	// the jump clips, by the fight clip they go with
			// The battle's effects are objects of their own; the fight's effect (the hit splash) shows the hooked fish.
			ParticleManager pm = (ParticleManager)shared[typeof(ParticleManager)];
			foreach (string f in new[] { "basic", "lureFalll", "fishBite", "catchFish", "fishBattle" })
			{
				ParticleControl c = Blank(f, pm.transform).AddComponent<ParticleControl>();
				c.particlePrefab = Blank(f == "fishBattle" ? "particle-H_" : "particlePrefab", c.transform);
				typeof(ParticleManager).GetField(f).SetValue(pm, c);
			}
			// The rival and time attack screens: each part shows when the battle opens it.
			BattleUI bu = (BattleUI)shared[typeof(BattleUI)];
			RivalBattleUI rb = bu.rivalBattleUI;
			TimeAttackBattleUI tb = bu.timeAttackBattleUI;
			foreach (GameObject g in new[] { rb.VS_Grp.Root, rb.round_Grp.Root, rb.inBattleRound_Grp.Root, rb.succ_grp.Root, rb.result_grp.Root,
				tb.round_Grp.Root, tb.inBattleRound_Grp.Root, tb.succ_grp.Root, tb.result_grp.Root }) g.SetActive(false);
		}
	}
}
