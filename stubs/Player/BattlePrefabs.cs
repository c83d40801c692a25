// Stand-in for the Unity player: the battle's prefabs (heroes and their pools, houses, enemies, enemy bullets, effects), built in code with the game's real scripts.
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Prefabs
	{
		static readonly string[] heroes = { "Huoqiangshou", "Lianjinshi", "Monv", "Jinglinggongshou", "Renougongzhu", "Shimozhaohuanshi", "Geji", "Maoniang", "Jisi" };
		static readonly string[] houses = { "Monvzhijia", "Diguoyaosai", "Jinglingshuwu" };
		// The enemy table's names, by ID from 40001: an enemy prefab's enemyID.
		static readonly string[] enemies = { "Baoxiang_Niao", "Baoxiang_Tu", "Dijing", "Kulou", "Xiaoemo", "Huolong", "Weibing", "Paoche", "Dunbing", "Shijiu",
			"Toudanbianfu", "Bianfuwang", "Feikongting", "Laoshujing", "Tujiuxiaodi", "Huojianbing", "Wakuangshouren", "Tujiuzhihuiguan", "Jiumingmao", "Huojingling",
			"Baoxiang_Jintu", "Kulou_JY", "Weibing_JY", "Dijing_JY", "Dunbing_JY", "Paoche_JY", "Shijiu_rongyan", "Shijiu_shamo", "Feikongting_JY", "Bianfuwang_JY" };

		/// <summary>
		/// The prefabs the first scene's pools hold from the Inspector: the hit and debuff effects
		/// of the Buff pool and the knock-back effects of the SuperCombo pool.
		/// </summary>
		public static string[] PoolPrefabs(string pool)
		{
			switch (pool)
			{
				case "Buff": return new[] { "Prefabs/Effect/Enemy_Shouji", "Prefabs/Effect/Debuff_zhuoshao", "Prefabs/Effect/Debuff_bingdong", "Prefabs/Effect/Monv_Chongneng", "Prefabs/Effect/Monv_jiguangjizhong_hong", "Prefabs/Effect/Monv_Boom" };
				case "SuperCombo": return new[] { "Prefabs/Effect/House_Qieziquanji", "Prefabs/Effect/Qiezi_quanji" }.Concat(superComboPool).ToArray();
				case "House": return housePool;
				default: return new string[0];
			}
		}

		/// <summary>The battle's prefabs by path.</summary>
		static GameObject Battle(string path)
		{
			int slash = path.LastIndexOf('/');
			string name = path.Substring(slash + 1), folder = path.Substring(0, slash);
			switch (folder)
			{
				case "Prefabs/HeroShow":
					return Array.IndexOf(heroes, name.Replace("Show", "")) >= 0 ? Obj(name) : null;
				case "Prefabs/Pet":
					return Array.IndexOf(ParameterManager.petName, name) >= 0 ? Obj(name) : null;
				case "Prefabs/House":
					if (name.EndsWith("Show") && Array.IndexOf(houses, name.Replace("Show", "")) >= 0) return Obj(name);
					return Array.IndexOf(houses, name) >= 0 ? House(name) : null;
				case "Prefabs/Hero":
					return Array.IndexOf(heroes, name) >= 0 ? Hero(name) : null;
				case "Prefabs/ObjectPool":
					return Array.IndexOf(heroes, name.Replace("Pool", "")) >= 0 ? HeroPool(name) : null;
				case "Prefabs/Enemy":
					return Enemy(name) ?? EnemyBullet(name);
				case "Prefabs/Background":
					return name.StartsWith("Bg") ? Background(name) : null;
				case "Prefabs/EnemySpawn":
					return Endless(name);
			}
			switch (path)
			{
				case "Prefabs/Effect/Fangzhiwunv":
					GameObject glow = Obj(name);
					Obj("particle", glow).AddComponent<ParticleSystem>();
					return glow;
				case "Prefabs/Button/ProgressThumb":
				case "Prefabs/Button/ProgressBossThumb":
				case "Prefabs/Object/Enemy_Mark1":
				case "Prefabs/Object/Enemy_Mark2":
					return Obj(name);
				// A magic stone: tapping its stone gives a skill point, which flies to the counter.
				case "Prefabs/Button/SkillPointButton":
					GameObject stone = Obj(name);
					GameObject point = Obj("SkillPoint", stone);
					point.AddComponent<BoxCollider2D>();
					point.AddComponent<SkillPoint>();
					return stone;
				case "Prefabs/Object/SkillPoint":
					GameObject fly = With(name, typeof(SkillPointMove), typeof(Animator));
					SkillPointMove move = fly.GetComponent<SkillPointMove>();
					move.anim = fly.GetComponent<Animator>();
					move.moveTime = 1f;
					// It bursts out, then its clip's end event sends it to the counter.
					fly.AddComponent<AnimatorStates>().states = new[] { "chuxian:0.5|Move@0.5" };
					return fly;
				// The Buff pool's effects: a hit, the debuffs that follow their enemy, the witch's charge and burst.
				case "Prefabs/Effect/Enemy_Shouji":
				case "Prefabs/Effect/Monv_Boom":
					return Effect(name, "Buff");
				case "Prefabs/Effect/Debuff_zhuoshao":
				case "Prefabs/Effect/Monv_jiguangjizhong_hong":
					return With(name, typeof(DebuffFollow));
				case "Prefabs/Effect/Debuff_bingdong":
					return With(name, typeof(DebuffFollow), typeof(Animator));
				case "Prefabs/Effect/Monv_Chongneng":
					GameObject charge = With(name, typeof(DebuffFollow), typeof(MonvChongneng));
					charge.GetComponent<MonvChongneng>().chongneng = Obj("chongneng", charge, false);
					return charge;
				case "Prefabs/Effect/House_Qieziquanji":
				case "Prefabs/Effect/Qiezi_quanji":
					return Effect(name, "SuperCombo");
				// The enemy bullet pool's effects.
				case "Prefabs/Effect/Boom_huoguanguanwu":
				case "Prefabs/Effect/Boom_yanwu":
				case "Prefabs/Effect/Enemy_Toudan_baozha":
					return Effect(name, "EnemyBullet");
				// The witch's beam and its glow: the beam aims at the crosshair and hurts what it meets.
				case "Prefabs/Bullet/Monv_Laser_Mode1":
				case "Prefabs/Bullet/Monv_Laser_Mode2":
				case "Prefabs/Bullet/Monv_Laser_Mode3":
					GameObject laser = With(name, typeof(MonvArrowMove), typeof(Monv_jiguang));
					laser.tag = "Monv";
					Monv_jiguang beam = laser.GetComponent<Monv_jiguang>();
					beam.line_jizhong = Obj("line_jizhong", laser, false);
					beam.isChongneng = name.EndsWith("3");
					Obj("line1", laser).AddComponent<LineRenderer>();
					Obj("line2", laser).AddComponent<LineRenderer>();
					return laser;
				case "Prefabs/Effect/Monv_jiguangfashe":
				case "Prefabs/Effect/Monv_jiguangfashe_juhuang":
					return Obj(name);
				default:
					return null;
			}
		}

		/// <summary>A Spine skeleton on its own child: its animations ("name", seconds, events "name@time"...), starting with the first.</summary>
		static SkeletonAnimation Skeleton(GameObject parent, string child, SkeletonDataAsset data, string first)
		{
			SkeletonAnimation skeleton = Obj(child, parent).AddComponent<SkeletonAnimation>();
			skeleton.skeletonDataAsset = data;
			skeleton.state.SetAnimation(0, first, true);
			return skeleton;
		}

		/// <summary>
		/// The Inspector fields a script declares itself (not its base class's, which the script
		/// fills in code) that are still empty: objects and points named after the field, under parent.
		/// </summary>
		static void Own(MonoBehaviour script, GameObject parent)
		{
			foreach (System.Reflection.FieldInfo f in script.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
			{
				if (f.FieldType != typeof(GameObject) && f.FieldType != typeof(Transform) || (UnityEngine.Object)f.GetValue(script) != null) continue;
				GameObject go = Obj(f.Name, parent);
				f.SetValue(script, f.FieldType == typeof(GameObject) ? go : (object)go.transform);
			}
		}

		/// <summary>A root with a trigger collider (or a solid one), a body and a tag.</summary>
		static GameObject Body(string name, string tag, bool trigger, params Type[] scripts)
		{
			GameObject go = Obj(name);
			go.tag = tag;
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			go.AddComponent<BoxCollider2D>().isTrigger = trigger;
			foreach (Type t in scripts) go.AddComponent(t);
			return go;
		}

		// ---- heroes ----

		/// <summary>
		/// A hero: SpineController on the root, the hero's script and skeleton on its child. The
		/// attack animation's events are what the hero does on each attack.
		/// </summary>
		static GameObject Hero(string name)
		{
			int id = Array.IndexOf(heroes, name);
			GameObject root = Obj(name);
			root.AddComponent<SpineController>();
			GameObject body = Obj(name + "_body", root);
			SkeletonDataAsset data = new SkeletonDataAsset().Add("daiji", 1f).Add("jineng", 1f);
			switch (name)
			{
				case "Monv": data.Add("gongji", 1f, "Shoot@0.05").Add("daiji", 1f, "ShootEnd@0.05"); break;
				case "Jisi": data.Add("gongji", 1f, "Shoot@0.1", "Mode1Shoot@0.2", "Mode1Shoot@0.3", "Mode1Shoot@0.4", "Mode1Shoot@0.5", "BulletMove@0.6"); break;
				// The puppet princess sends her puppets once, when she arrives; they fight on their own.
				case "Renougongzhu": data.Add("gongji", 1f); break;
				default: data.Add("gongji", 1f, "Shoot@0.5"); break;
			}
			SkeletonAnimation skeleton = body.AddComponent<SkeletonAnimation>();
			skeleton.skeletonDataAsset = data;
			skeleton.state.SetAnimation(0, "daiji", true);
			HeroData hero = (HeroData)body.AddComponent(typeof(ParameterManager).Assembly.GetType("Shoot_" + name));
			hero.anim = skeleton;
			hero.heroID = id;
			switch (name)
			{
				case "Monv":
					Obj("Firearms", body);
					break;
				case "Jinglinggongshou":
					Obj("gong", body).AddComponent<SpriteRenderer>();
					break;
				case "Renougongzhu":
					Shoot_Renougongzhu princess = (Shoot_Renougongzhu)hero;
					princess.jianshi = Puppet("Renou_Jianshi");
					princess.qiangshou = Puppet("Renou_Qiangshou");
					princess.changqiang = Puppet("Renougongzhu_changqiang");
					break;
				case "Shimozhaohuanshi":
					Shoot_Shimozhaohuanshi summoner = (Shoot_Shimozhaohuanshi)hero;
					summoner.shootPos = new Transform[6];
					for (int i = 0; i < summoner.shootPos.Length; i++)
					{
						summoner.shootPos[i] = Obj("shootPos" + i, body).transform;
						summoner.shootPos[i].localPosition = new Vector3(1 + 0.3f * i, 1 - 0.3f * i, 0);
					}
					break;
			}
			SkillParts(hero, body);
			Own(hero, body);
			return root;
		}

		/// <summary>A hero's bullet pool: the bullets and effects of its three attack modes.</summary>
		static GameObject HeroPool(string name)
		{
			GameObject go = Obj(name);
			SpawnPool pool = go.AddComponent<SpawnPool>();
			string pn = name.Replace("Pool", "");
			Func<string, GameObject>[] parts;
			switch (pn)
			{
				case "Huoqiangshou":
					parts = new Func<string, GameObject>[] { Zidan, Zidan, Zidan, n => Effect(n, pn) };
					Options(pool, parts, "Huoqiangshou_zidan", "Huoqiangshou_jiansu", "Huoqiangshou_zhuoshao", "Huoqiangshou_baodian");
					break;
				case "Lianjinshi":
					Options(pool, new Func<string, GameObject>[] { Pingzi, Pingzi, Pingzi, n => Blast(n, pn, "Lianjinshi"), n => Blast(n, pn, "Lianjinshi"), n => Blast(n, pn, "Ranshao"), n => Blast(n, pn, "Lianjinshi") },
						"Lianjinshi_pingzi", "Lianjinshi_Ranshaopin", "Lianjinshi_Bingdong", "Lianjinshi_yan", "Lianjinshi_ranshao_baozha", "Ranshaoquyu", "Lianjinshi_bingdong_baozha");
					break;
				case "Jinglinggongshou":
					Options(pool, new Func<string, GameObject>[] { Jian, Jian, Jian, n => Effect(n, pn), JianBoom },
						"Jinglinggongshou_jian", "Jinglinggongshou_boomjian", "Jinglinggongshou_xiaojian", "Jinglinggongshou_zhuangji", "Jinglinggongshou_Boom");
					break;
				case "Renougongzhu":
					Options(pool, new Func<string, GameObject>[] { n => Effect(n, pn) }, "Renougongzhu_baodian");
					break;
				case "Shimozhaohuanshi":
					Options(pool, new Func<string, GameObject>[] { n => Effect(n, pn), Bianfu, Laoshu, Bianfu, n => Effect(n, pn) },
						"Shimo_liefeng", "Shimozhaohuanshi_wuya", "Shimozhaohuanshi_laoshu", "Shimozhaohuanshi_bianfu", "Shimo_siwang");
					break;
				case "Geji":
					Options(pool, new Func<string, GameObject>[] { Yinfu, Yinfu, Yuepu }, "Geji_yinfu", "Geji_meihuoyinfu", "Geji_wuxianpu");
					break;
				case "Maoniang":
					Options(pool, new Func<string, GameObject>[] { Yu, Zhangyu, Yu, Shayu }, "Maoniang_yu", "Maoniang_zhangyu", "Maoniang_dayu", "Maoniang_shayu");
					break;
				case "Jisi":
					Options(pool, new Func<string, GameObject>[] { Guangqiang, Shizi, Guangdan, Xiaoguangdan }, "Jisi_guangqiang", "Jisi_shizi", "Jisi_guangdan", "Jisi_xiaoguangdan");
					break;
			}
			SkillOptions(pool, pn);
			return go;
		}

		static void Options(SpawnPool pool, Func<string, GameObject>[] builders, params string[] names)
		{
			for (int i = 0; i < names.Length; i++)
			{
				pool._perPrefabPoolOptions.Add(new PrefabPool(builders[i](names[i]).transform) { preloadAmount = 0 });
			}
		}

		/// <summary>An effect that goes back to its pool after a short time.</summary>
		static GameObject Blast(string name, string pool, string tag)
		{
			GameObject go = Effect(name, pool);
			go.tag = tag;
			go.AddComponent<BoxCollider2D>().isTrigger = true;
			return go;
		}

		// The musketeer's shots: tagged with her name, they burst on what they hit ("jiansu" slows, "zhuoshao" burns).
		static GameObject Zidan(string name)
		{
			GameObject go = Body(name, "Huoqiangshou", true, typeof(Huoqiangshou_zidan));
			go.GetComponent<Huoqiangshou_zidan>().speed = 12;
			return go;
		}

		// The alchemist's bottles fly in an arc and burst into a cloud that hurts (or burns, or freezes).
		static GameObject Pingzi(string name)
		{
			GameObject go = Body(name, "Lianjinshi", false, typeof(Lianjinshi_pingzi));
			Lianjinshi_pingzi p = go.GetComponent<Lianjinshi_pingzi>();
			p.force = 6;
			p._MinRandom = -1;
			p._MaxRandom = 1;
			p.bounceNum = 1;
			return go;
		}

		// The elf's arrows bounce off the ground; the exploding one bursts.
		static GameObject Jian(string name)
		{
			GameObject go = Body(name, "Jinglinggongshou", false, typeof(Jinglinggongshou_jian));
			Jinglinggongshou_jian j = go.GetComponent<Jinglinggongshou_jian>();
			j.force = 15;
			j.isBoom = name.Contains("boom");
			j.maxBounce = name.Contains("xiao") ? 0 : 2;
			return go;
		}

		static GameObject JianBoom(string name)
		{
			GameObject go = Body(name, "Jinglinggongshou", true, typeof(Jinglinggongjian_Boom));
			go.GetComponent<Jinglinggongjian_Boom>().closeTime = 0.2f;
			return go;
		}

		// The summoner's crows and bats hunt enemies; the rats run along the ground.
		static GameObject Bianfu(string name)
		{
			GameObject go = Body(name, "Shimozhaohuanshi", true, typeof(Shimo_bianfu));
			Shimo_bianfu b = go.GetComponent<Shimo_bianfu>();
			b.speed = 6;
			b.damping = 3;
			b.isXixue = name.Contains("bianfu");
			return go;
		}

		static GameObject Laoshu(string name)
		{
			GameObject go = Body(name, "Shimozhaohuanshi", true, typeof(Shimo_laoshu));
			Shimo_laoshu l = go.GetComponent<Shimo_laoshu>();
			l.speed = 4;
			l.downSpeed = 6;
			return go;
		}

		// The songstress's notes ("meihuo" charms) and her endless score.
		static GameObject Yinfu(string name)
		{
			GameObject go = Body(name, name.Contains("meihuo") ? "Meihuo" : "Geji", true, typeof(Geji_yinfu));
			Geji_yinfu y = go.GetComponent<Geji_yinfu>();
			y.speed = 6;
			y.isTrigger = true;
			return go;
		}

		static GameObject Yuepu(string name)
		{
			GameObject go = Body(name, "Geji", true, typeof(Geji_yuepu));
			go.GetComponent<Geji_yuepu>().time = 3;
			return go;
		}

		// The cat girl's fish, octopus and shark.
		static GameObject Yu(string name)
		{
			GameObject go = Body(name, "Maoniang", false, typeof(Maoniang_yu));
			Maoniang_yu y = go.GetComponent<Maoniang_yu>();
			y.force = 6;
			y.bounceNum = name.Contains("dayu") ? 2 : 1;
			return go;
		}

		static GameObject Zhangyu(string name)
		{
			GameObject go = Body(name, "Maoniang", false, typeof(Maoniang_zhangyu));
			Maoniang_zhangyu z = go.GetComponent<Maoniang_zhangyu>();
			z.force = 6;
			GameObject ink = Obj("col", go);
			ink.tag = "Maoniang";
			ink.AddComponent<BoxCollider2D>().isTrigger = true;
			z.col = ink;
			// Landed, it strikes on each beat of its animation.
			Skeleton(go, "zhangyu", new SkeletonDataAsset().Add("daiji", 1f, "attack@0.5"), "daiji");
			return go;
		}

		static GameObject Shayu(string name)
		{
			GameObject go = Body(name, "Maoniang", false, typeof(Maoniang_shayu));
			Maoniang_shayu s = go.GetComponent<Maoniang_shayu>();
			s.shayu = Obj("shayu", go).transform;
			s.shuihua = Obj("shuihua", go).transform;
			s.youer = Obj("youer", go);
			s.anim = Skeleton(go, "skeleton", new SkeletonDataAsset().Add("zhangzui", 1f).Add("bizui", 1f), "zhangzui");
			return go;
		}

		// The priestess's lances, cross and light ball.
		static GameObject Guangqiang(string name)
		{
			GameObject go = Body(name, "Jisi", true, typeof(Jisi_guangqiang));
			go.GetComponent<Jisi_guangqiang>().speed = 10;
			return go;
		}

		static GameObject Shizi(string name)
		{
			GameObject go = Body(name, "Jisi", true, typeof(Jisi_shizi));
			Jisi_shizi s = go.GetComponent<Jisi_shizi>();
			s.speed = 10;
			s.guanghuan = Obj("guanghuan", go, false);
			s.shizi = Obj("shizi", go).transform;
			return go;
		}

		static GameObject Guangdan(string name)
		{
			GameObject go = Body(name, "Jisi", true, typeof(Jisi_guangdan));
			go.GetComponent<Jisi_guangdan>().speed = 6;
			return go;
		}

		static GameObject Xiaoguangdan(string name)
		{
			GameObject go = Body(name, "Jisi", true, typeof(Jisi_xiaoguangdan));
			go.GetComponent<Jisi_xiaoguangdan>().speed = 8;
			return go;
		}

		/// <summary>The puppet princess's puppets: each finds an enemy and fights it with its own animation.</summary>
		static GameObject Puppet(string name)
		{
			GameObject go = Obj(name);
			GameObject turn = Obj("trans", go);
			SkeletonDataAsset data = new SkeletonDataAsset().Add("daiji", 1f).Add("yidong", 1f).Add("gongji", 1f, "hit@0.5");
			Skeleton(turn, "skeleton", data, "daiji");
			switch (name)
			{
				case "Renou_Jianshi":
					Renou_Jianshi sword = go.AddComponent<Renou_Jianshi>();
					sword.speed = 3;
					sword.trans = turn.transform;
					break;
				case "Renou_Qiangshou":
					Renou_Qiangshou gun = go.AddComponent<Renou_Qiangshou>();
					gun.trans = turn.transform;
					Obj("line", go).AddComponent<LineRenderer>();
					break;
				// The flying lance hurts what it passes through: enemies know it by its name.
				default:
					go.AddComponent<BoxCollider2D>().isTrigger = true;
					Renou_Changqiang spear = go.AddComponent<Renou_Changqiang>();
					spear.speed = 3;
					spear.interval = 1;
					break;
			}
			return go;
		}

		// ---- houses ----

		/// <summary>
		/// A house: the player's object the enemies walk into (a trigger tagged Player), the three
		/// spots for the heroes, the house skill and the super combo.
		/// </summary>
		static GameObject House(string name)
		{
			GameObject house = Body(name, "Player", true);
			float[] heights = { 4.2f, 2.6f, 1f };
			string[] spots = { "Pos_Top", "Pos_Center", "Pos_Bottom" };
			for (int i = 0; i < 3; i++) Obj(spots[i], house).transform.localPosition = new Vector3(0, heights[i], 0);

			SkeletonDataAsset data = new SkeletonDataAsset().Add("yidong", 1f);
			SuperCombo combo;
			GameObject sc = Obj("SuperCombo", house);
			switch (name)
			{
				case "Monvzhijia":
					data.Add("zoulu", 1f, "attack@0.9").Add("gongji", 1f);
					SkeletonAnimation qiezi = Skeleton(house, "Qiezi", data, "yidong");
					qiezi.tag = "Qiezi";
					qiezi.gameObject.AddComponent<BoxCollider2D>().enabled = false;
					qiezi.gameObject.AddComponent<Qiezi>();
					combo = sc.AddComponent<MonvzhijiaSuperCombo>();
					break;
				case "Diguoyaosai":
					data.Add("zhuanshujineng", 1f, "skill@0.9").Add("zhuanshujinengchixu", 1f);
					SkeletonAnimation cannon = Skeleton(house, "Xiaoji", data, "yidong");
					cannon.gameObject.AddComponent<Zhaohuanxiaoji>().xiaoji = HouseXiaoji(cannon.gameObject);
					combo = sc.AddComponent<DiguoyaosaiSuperCombo>();
					break;
				default:
					data.Add("shifei", 1f);
					Skeleton(house, "Songshu", data, "yidong").gameObject.AddComponent<Songshu>();
					combo = sc.AddComponent<JinglingshuwuSuperCombo>();
					break;
			}
			combo.black = Obj("black", sc).AddComponent<Animator>();
			combo.spriteRenderer = Obj("spriteRenderer", sc).transform;
			Own(combo, sc);
			return house;
		}

		// ---- enemies ----

		/// <summary>
		/// An enemy by its prefab name: the class, the row of the enemy table, its skeleton's
		/// animations (events keyed to the animation, which is what the scripts compare), and the
		/// parts its script moves.
		/// </summary>
		static GameObject Enemy(string name)
		{
			string kind = name.Replace("_JY", "").Replace("_rongyan", "").Replace("_shamo", "");
			int id = name == "Enemy_Bianfuxiaodi" ? 40011 : 40001 + Array.IndexOf(enemies, name.Replace("Enemy_", ""));
			if (id == 40000) return null;

			// A death lasts until the coins are out (EnemyData.ScoreAndGold: the first at 0.5 s, then one each 0.05 s, 8 at most here).
			SkeletonDataAsset data = new SkeletonDataAsset()
				.Add("yidong", 1f).Add("gongji", 1f, "attack@0.5").Add("siwang", 1f, "death@0.9");
			string first = "yidong";
			Type script;
			switch (kind)
			{
				case "Baoxiang_Jintu":
				case "Baoxiang_Tu":
					script = typeof(Baoxiang_Tu);
					data.Add("daiji", 1f).Add("shoujing", 1f, "turn@0.9").Add("tuzitaopao", 1f);
					first = "daiji";
					break;
				case "Baoxiang_Niao":
					script = typeof(Baoxiang_Niao);
					data.Add("daizidiaoxia", 1f, "drop@0.9");
					break;
				case "Enemy_Bianfuxiaodi":
					script = typeof(Enemy_Toudanbianfu);
					break;
				default:
					script = typeof(ParameterManager).Assembly.GetType(kind);
					break;
			}
			switch (kind)
			{
				case "Enemy_Xiaoemo": data.Add("zibao", 1f, "death@0.9"); break;
				case "Enemy_Toudanbianfu":
				case "Enemy_Bianfuxiaodi":
					data.Add("yidong_youzhadan", 1f).Add("yidong_wuzhadan", 1f);
					first = "yidong_youzhadan";
					break;
				case "Enemy_Bianfuwang": data.Add("gongji_kaishi", 1f, "start@0.9").Add("gongji_chixu", 2f, "drop@1"); break;
				case "Enemy_Laoshujing": data.Add("shu", 1f); break;
				case "Enemy_Tujiuzhihuiguan": data.Add("dageda", 1f); break;
				case "Enemy_Jiumingmao": data.Add("baozha", 1f); break;
				case "Enemy_Huojingling": data.Add("huoqiu", 1f).Add("baozha", 1f, "burst@0.9").Add("ranshao", 1f); break;
				case "Enemy_Wakuangshouren":
					data.Add("wakuang", 1f).Add("baowu", 1f, "grab@0.9").Add("taopao", 1f).Add("siwang_1", 1f, "death@0.9").Add("siwang_2", 1f, "death@0.9");
					first = "wakuang";
					break;
			}

			GameObject go = Body(name, "Enemy", true);
			// The skeleton sits under a spinning part (knock-backs and blow-ups spin it).
			GameObject spin = Obj("rotate", go);
			spin.AddComponent<ObjectRotate>().angle = 720;
			spin.GetComponent<ObjectRotate>().enabled = false;
			Skeleton(spin, "skeleton", data, first);
			EnemyData enemy = (EnemyData)go.AddComponent(script);
			enemy.enemyID = id;
			switch (kind)
			{
				case "Enemy_Kulou": ((Enemy_Kulou)enemy).rotate = spin.GetComponent<ObjectRotate>(); break;
				case "Enemy_Weibing": ((Enemy_Weibing)enemy).rotate = spin.GetComponent<ObjectRotate>(); break;
				case "Enemy_Dijing": ((Enemy_Dijing)enemy).rotate = spin.GetComponent<ObjectRotate>(); break;
				case "Enemy_Jiumingmao": ((Enemy_Jiumingmao)enemy).rotate = spin.GetComponent<ObjectRotate>(); break;
				case "Enemy_Dunbing":
					Enemy_Dunbing shield = (Enemy_Dunbing)enemy;
					shield.rotate = spin.GetComponent<ObjectRotate>();
					shield.dun1 = Shield(go, "dun1");
					shield.dun2 = Shield(go, "dun2");
					break;
				case "Enemy_Laoshujing":
					Enemy_Laoshujing rat = (Enemy_Laoshujing)enemy;
					rat.shu1 = Shield(go, "shu1");
					rat.shu2 = Shield(go, "shu2");
					rat.shu1.tag = rat.shu2.tag = "Enemy";
					break;
				case "Enemy_Huojianbing": ((Enemy_Huojianbing)enemy).warning = Obj("warning", go, false); break;
				case "Enemy_Toudanbianfu":
				case "Enemy_Bianfuxiaodi":
					((Enemy_Toudanbianfu)enemy).bianfuxiaodi = kind == "Enemy_Bianfuxiaodi";
					break;
				case "Enemy_Shijiu":
					((Enemy_Shijiu)enemy).bulletName = name == "Enemy_Shijiu" ? "Bullet_Shijiu_putong" : name.Replace("Enemy_", "Bullet_");
					break;
				case "Baoxiang_Jintu":
				case "Baoxiang_Tu":
					((Baoxiang_Tu)enemy).tuzi = spin.transform;
					break;
			}
			Own(enemy, go);
			return go;
		}

		/// <summary>A collider part of an enemy that its script turns on and off (shields, the rat's halves).</summary>
		static Collider2D Shield(GameObject enemy, string name)
		{
			GameObject part = Obj(name, enemy);
			part.tag = "EnemyDun";
			return part.AddComponent<BoxCollider2D>();
		}

		/// <summary>The enemies' bullets (the EnemyBullet pool), and the chests' gold bags.</summary>
		static GameObject EnemyBullet(string name)
		{
			GameObject go;
			switch (name)
			{
				case "Bullet_Dijing_jian":
					go = Body(name, "EnemyBullet", true, typeof(Bullet_Dijing));
					go.GetComponent<Bullet_Dijing>().speed = 8;
					go.GetComponent<Bullet_Dijing>().jiantou = Obj("jiantou", go).AddComponent<SpriteRenderer>();
					return go;
				case "Bullet_Huolong_huoqiu":
					go = Body(name, "EnemyBullet", true, typeof(Bullet_Huolong));
					go.GetComponent<Bullet_Huolong>().speed = 6;
					Obj("huoqiu", go).AddComponent<Animator>();
					return go;
				case "Bullet_Toushi_shitou":
					go = Body(name, "EnemyBullet", false, typeof(Bullet_Toushi_shitou));
					go.GetComponent<Bullet_Toushi_shitou>().force = 6;
					return go;
				case "Bullet_Shijiu_putong":
				case "Bullet_Shijiu_rongyan":
				case "Bullet_Shijiu_shamo":
					go = Body(name, "EnemyBullet", true, typeof(Bullet_Shijiu_Chui));
					go.GetComponent<Bullet_Shijiu_Chui>().speed = 8;
					return go;
				case "Bullet_Toudan_zhadan":
					go = Body(name, "EnemyBullet", false, typeof(Bullet_Toudan));
					go.GetComponent<Bullet_Toudan>().force = 2;
					return go;
				// The gunship's missile can be shot down: the script is on the child, the root moves.
				case "Bullet_Feikongting_daodan":
					go = Obj(name);
					GameObject missile = Body("daodan", "Enemy", true, typeof(Bullet_Feikongting));
					missile.transform.SetParent(go.transform, false);
					Bullet_Feikongting b = missile.GetComponent<Bullet_Feikongting>();
					b.speed = 5;
					b.bullet = go.transform;
					return go;
				case "Jinbidai":
				case "Jinbixiang":
					go = Body(name, "Untagged", false, typeof(Jinbidai));
					go.GetComponent<Rigidbody2D>().isKinematic = true;
					Jinbidai bag = go.GetComponent<Jinbidai>();
					bag.goldNum = name == "Jinbidai" ? 150 : 200;
					bag.pos = go.transform;
					bag.shanguang = Obj("shanguang", go, false);
					Skeleton(go, "skeleton", new SkeletonDataAsset().Add("budong", 1f).Add("dakai", 1f, "open@0.5"), "budong");
					return go;
				default:
					return null;
			}
		}

		// ---- backgrounds and endless ----

		/// <summary>A background: BackgroundController on the root, two layers scrolling at their own speeds.</summary>
		static GameObject Background(string name)
		{
			GameObject bg = With(name, typeof(BackgroundController));
			float[] speeds = { 0.2f, 0.5f };
			for (int i = 0; i < speeds.Length; i++)
			{
				BackgroundMove layer = Obj("layer" + (i + 1), bg).AddComponent<BackgroundMove>();
				layer.speed = speeds[i];
				layer.distance = 20.48f;
			}
			return bg;
		}

		/// <summary>
		/// An endless spawner, named in the endless table's rows: it picks one of its waves
		/// ("Endless-" + type + 1 to maxID - 1) and spawns it from the Endless pool.
		/// </summary>
		static GameObject Endless(string name)
		{
			string[] types = { "Endless_Easy", "Endless_Normal", "Endless_Hard" };
			if (Array.IndexOf(types, name) < 0) return null;
			GameObject go = Obj(name);
			go.transform.position = new Vector3(13, 0, -1);
			EndlessEnemy spawner = go.AddComponent<EndlessEnemy>();
			spawner.endlessType = name.Substring(8);
			spawner.maxID = 4;
			return go;
		}
	}
}
