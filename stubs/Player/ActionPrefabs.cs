// Stand-in for the Unity player: the battle actions' prefabs (skill effects, house skills, super combos, items, bosses and their pools), built in code with the game's real scripts.
using System;
using PathologicalGames;
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Prefabs
	{
		/// <summary>The battle actions' prefabs by path.</summary>
		static GameObject Actions(string path)
		{
			int slash = path.LastIndexOf('/');
			string name = path.Substring(slash + 1), folder = path.Substring(0, slash);
			switch (folder)
			{
				// The hero's portrait that slides in when a skill starts.
				case "Prefabs/SkillEffect":
					if (name == "Tongyong_dazhaoqianyao") return Effect(name, "");
					return Array.IndexOf(heroes, name.Replace("SkillEffect", "")) >= 0 ? SkillHead(name) : null;
				case "Prefabs/SuperCombo":
					return SuperComboPart(name);
			}
			switch (path)
			{
				// The Geji's buff note stays on a hero until its buff ends.
				case "Prefabs/Effect/Buff_Geji_yinfu":
				case "Prefabs/Object/Item_ManaShield":
					return Obj(name);
				case "Prefabs/Object/Item_Health":
				case "Prefabs/Object/Item_PowerUp":
				case "Prefabs/Object/Item_Invincible":
				case "Prefabs/Object/Item_ManaShield_Boom":
					return Effect(name, "");
				// The house skills' pool: the chick's eggs and their blasts, the squirrel's fertiliser.
				case "Prefabs/Object/House_Jidan":
					GameObject egg = Body(name, "Untagged", true, typeof(Touzhijidan));
					egg.GetComponent<Rigidbody2D>().isKinematic = false;
					egg.GetComponent<Touzhijidan>().force = 5;
					return egg;
				case "Prefabs/Effect/House_Jidanyan":
					return Blast(name, "House", "Untagged");
				case "Prefabs/Object/House_huafei":
					return Obj(name);
				case "Prefabs/Enemy/Boss_Shijuren": return Shijuren();
				case "Prefabs/Enemy/Boss_Shijuren_Shitou": return ThrownStone();
				case "Prefabs/Enemy/Boss_Yaosai": return Yaosai();
				case "Prefabs/ObjectPool/Boss_Yaosai_Pool": return YaosaiPool();
				case "Prefabs/Enemy/Boss_Heiyanlong": return Heiyanlong();
				case "Prefabs/ObjectPool/Boss_Heiyanlong_Pool": return HeiyanlongPool();
				default:
					return null;
			}
		}

		/// <summary>The first scene's House pool: what the house skills spawn.</summary>
		static readonly string[] housePool = { "Prefabs/Object/House_Jidan", "Prefabs/Effect/House_Jidanyan", "Prefabs/Object/House_huafei" };

		/// <summary>The SuperCombo pool's prefabs of the three super combos.</summary>
		static readonly string[] superComboPool = { "Prefabs/SuperCombo/SC_shandian_yun", "Prefabs/SuperCombo/SC_shandian_luolei",
			"Prefabs/SuperCombo/SC_shijiantingzhi_biao", "Prefabs/SuperCombo/SC_shitupao_juqi", "Prefabs/SuperCombo/SC_shitupao_baozha" };

		// ---- hero skills ----

		/// <summary>
		/// A hero's parts for the skill and the Geji's buff: a trigger on the body (the Geji's notes
		/// touch it), the witch's skill beam, the Geji's and the cat girl's effects.
		/// </summary>
		static void SkillParts(HeroData hero, GameObject body)
		{
			body.AddComponent<BoxCollider2D>().isTrigger = true;
			if (hero is Shoot_Monv)
			{
				GameObject beam = Battle("Prefabs/Bullet/Monv_Laser_Mode1");
				beam.name = "Monv_Laser_Skill";
				beam.transform.SetParent(body.transform, false);
				beam.transform.localPosition = new Vector3(0.58f, 0, -2f);
				beam.SetActive(false);
				((Shoot_Monv)hero).skillLaser = beam;
			}
			else if (hero is Shoot_Geji)
				((Shoot_Geji)hero).skillEffect = Effect("Geji_jineng", "");
			else if (hero is Shoot_Maoniang)
				((Shoot_Maoniang)hero).yun = Effect("Maoniang_yun", "");
		}

		/// <summary>The skills' bullets and effects in a hero's pool.</summary>
		static void SkillOptions(SpawnPool pool, string hero)
		{
			switch (hero)
			{
				case "Lianjinshi":
					Options(pool, new Func<string, GameObject>[] { JinengPing }, "Lianjinshi_pingzi_jineng");
					break;
				case "Jinglinggongshou":
					Options(pool, new Func<string, GameObject>[] { n => Effect(n, hero), Dajian }, "Jinglinggongshou_juqi", "Jinglinggongshou_dajian");
					break;
				case "Renougongzhu":
					Options(pool, new Func<string, GameObject>[] { n => Effect(n, hero), n => Effect(n, hero), Dazhao, n => Effect(n, hero) },
						"Renougongzhu_fazhen", "Renougongzhu_back", "Renougongzhu_Dazhao", "Renougongzhu_xuanzhuan");
					break;
				case "Shimozhaohuanshi":
					Options(pool, new Func<string, GameObject>[] { Heidong }, "Shimo_heidong");
					break;
				case "Maoniang":
					Options(pool, new Func<string, GameObject>[] { n => Body(n, "Maoniang", true, typeof(Maoniang_yuqun)) }, "Maoniang_yuqun");
					break;
				case "Jisi":
					Options(pool, new Func<string, GameObject>[] { Dun }, "Jisi_dun");
					break;
			}
		}

		static GameObject SkillHead(string name)
		{
			GameObject head = Obj(name);
			GameObject image = Obj("heroImage", head);
			image.transform.localPosition = new Vector3(-2, 0, 0);
			image.AddComponent<UITexture>();
			TweenPosition slide = image.AddComponent<TweenPosition>();
			slide.from = new Vector3(-6, 0, 0);
			slide.to = image.transform.localPosition;
			slide.duration = 0.3f;
			slide.enabled = false;
			SkillEffect effect = head.AddComponent<SkillEffect>();
			effect.heroImage = image.GetComponent<UITexture>();
			effect.effectImage = Obj("effectImage", head).AddComponent<UITexture>();
			return head;
		}

		// The alchemist's big bottles: they burst on what they meet, into her pool's smoke.
		static GameObject JinengPing(string name)
		{
			GameObject go = Body(name, "Lianjinshi", false, typeof(Lianjinshi_jinengping));
			Lianjinshi_jinengping p = go.GetComponent<Lianjinshi_jinengping>();
			p.force = 6;
			p._MinRandom = -1;
			p._MaxRandom = 1;
			p.bounceNum = 1;
			return go;
		}

		// The elf's big arrow flies straight through.
		static GameObject Dajian(string name)
		{
			GameObject go = Body(name, "Jinglinggongshou", true, typeof(Jinglinggongshou_dajian));
			go.GetComponent<Jinglinggongshou_dajian>().speed = 12;
			return go;
		}

		// The puppet princess's missile: launched on its animation's event, it spins at the crosshair and hurts what is there.
		static GameObject Dazhao(string name)
		{
			GameObject go = Body(name, "Renougongzhu", true, typeof(Renou_dazhao));
			Renou_dazhao d = go.GetComponent<Renou_dazhao>();
			d.moveSpeed = 8;
			d.anim = Skeleton(go, "skeleton", new SkeletonDataAsset().Add("gongji", 1f, "launch@0.5").Add("xunhuan", 1f), "gongji");
			return go;
		}

		// The summoner's black hole, in the field for the skill's four seconds.
		static GameObject Heidong(string name)
		{
			GameObject go = Blast(name, "Shimozhaohuanshi", "Shimozhaohuanshi");
			go.transform.position = new Vector3(2, -1, 0);
			go.GetComponent<ParticleTimeStop>().startTime = 4f;
			go.GetComponent<ParticleTimeStop>().endTime = 0.5f;
			return go;
		}

		// The priestess's shield moves from the house across the field.
		static GameObject Dun(string name)
		{
			GameObject go = Obj(name);
			go.AddComponent<Jisi_dun>().speed = 2;
			return go;
		}

		// ---- house skills ----

		/// <summary>The fortress's chick: it comes out, then throws eggs from its hand while its skill lasts.</summary>
		static GameObject HouseXiaoji(GameObject parent)
		{
			GameObject chick = Obj("xiaoji", parent);
			chick.transform.localPosition = new Vector3(1.5f, 1f, 0);
			Xiaoji xiaoji = chick.AddComponent<Xiaoji>();
			xiaoji.skeletAnim = Skeleton(chick, "skeleton", new SkeletonDataAsset().Add("chuxian", 0.5f, "out@0.4").Add("gongji", 1f, "throw@0.5"), "chuxian");
			xiaoji.pos = Obj("pos", chick).transform;
			xiaoji.pos.localPosition = new Vector3(0.3f, 0.5f, 0);
			return chick;
		}

		// ---- super combos ----

		static GameObject SuperComboPart(string name)
		{
			switch (name)
			{
				// What stands on the house: the storm's orb, the clock, the cannon.
				case "SC_Shandianfengbao":
				case "SC_Shijiantingzhi":
				case "SC_Shitupao":
					return Obj(name);
				case "SC_shandian_yun": return Lasting(Effect(name, "SuperCombo"), 5.5f);
				case "SC_shijiantingzhi_biao": return Lasting(Effect(name, "SuperCombo"), 5.5f);
				case "SC_shitupao_juqi": return Lasting(Effect(name, "SuperCombo"), 1.5f);
				// A lightning bolt and a cannon blast hurt what they touch.
				case "SC_shandian_luolei": return Blast(name, "SuperCombo", "Shandian");
				case "SC_shitupao_baozha": return Blast(name, "SuperCombo", "Shitupao");
				default: return null;
			}
		}

		static GameObject Lasting(GameObject effect, float seconds)
		{
			effect.GetComponent<ParticleTimeStop>().startTime = seconds;
			return effect;
		}

		// ---- bosses ----

		/// <summary>
		/// The stone giant: it walks in, runs back, lifts its stone and throws it at the house. The
		/// lifted stone is what can be hit; each broken stone takes 4000 from the giant.
		/// </summary>
		static GameObject Shijuren()
		{
			GameObject go = Obj("Boss_Shijuren");
			SkeletonDataAsset data = new SkeletonDataAsset().Add("jihuo", 1f, "end@0.9").Add("yidong", 1f).Add("jushitou", 1f)
				.Add("rengshitou", 1f, "throw@0.5").Add("shitousuilie", 1f, "broken@0.9").Add("siwang", 1.2f, "death@1.1");
			SkeletonAnimation skeleton = Skeleton(go, "skeleton", data, "jihuo");
			GameObject stone = Body("shitouTrigger", "Boss", true, typeof(Boss_Shijuren_Shitou));
			stone.transform.SetParent(go.transform, false);
			stone.transform.localPosition = new Vector3(0, 3, 0);
			Boss_Shijuren_Shitou shitou = stone.GetComponent<Boss_Shijuren_Shitou>();
			shitou.skeletAnim = skeleton;
			shitou.jiantou = Obj("jiantou", stone);
			shitou.sprite = Obj("sprite", stone).AddComponent<SpriteRenderer>();
			stone.SetActive(false);
			Boss_Shijuren boss = go.AddComponent<Boss_Shijuren>();
			boss.shitou = stone;
			boss.anim = go.AddComponent<Animator>();
			shitou.boss = boss;
			return go;
		}

		/// <summary>The thrown stone: it flies at the house from where the giant throws it.</summary>
		static GameObject ThrownStone()
		{
			GameObject go = Obj("Boss_Shijuren_Shitou");
			go.transform.position = new Vector3(2.5f, -1.5f, 0);
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<Boss_Shijuren_Gongjishitou>().shitoubaozha = Effect("Boss_Shijuren_shitoubaozha", "");
			return go;
		}

		/// <summary>
		/// The fortress: it rolls in, its crossbow and cannon fire (each can be shot down, and is
		/// repaired), its laser charges; a shell sent back into its gem takes 5000.
		/// </summary>
		static GameObject Yaosai()
		{
			GameObject go = Obj("Boss_Yaosai");
			Boss_Yaosai boss = go.AddComponent<Boss_Yaosai>();
			boss.cheAnim = Skeleton(go, "che", new SkeletonDataAsset().Add("yidong", 1f).Add("siwang", 1f), "yidong");
			boss.zhongnu = YaosaiPart<Boss_Yaosai_Zhongnu>(go, "Zhongnu", new Vector3(-1, 2.5f, 0));
			boss.huopao = YaosaiPart<Boss_Yaosai_Huopao>(go, "Huopao", new Vector3(-1.5f, 1f, 0));
			boss.baoshi = Obj("baoshi", go);
			boss.baoshi.transform.localPosition = new Vector3(0.5f, 3.5f, 0);
			boss.baoshi.AddComponent<BoxCollider2D>().isTrigger = true;
			boss.baoshi.AddComponent<Boss_Yaosai_Baoshi>().boss = boss;
			boss.baoshiAnim = boss.baoshi.AddComponent<SkeletonAnimation>();
			boss.baoshiAnim.skeletonDataAsset = new SkeletonDataAsset().Add("daiji", 1f).Add("siwang", 1f);
			boss.baoshiAnim.state.SetAnimation(0, "daiji", true);
			boss.laser = Obj("laser", go);
			boss.juqi = new ParticleSystem[3];
			for (int i = 0; i < boss.juqi.Length; i++) boss.juqi[i] = Obj("juqi" + (i + 1), go).AddComponent<ParticleSystem>();
			return go;
		}

		static T YaosaiPart<T>(GameObject boss, string name, Vector3 at) where T : WeaknessData
		{
			GameObject go = Body(name, "Boss", true, typeof(T));
			go.transform.SetParent(boss.transform, false);
			go.transform.localPosition = at;
			SkeletonAnimation anim = Skeleton(go, "skeleton", new SkeletonDataAsset().Add("daiji", 1f).Add("gongji", 1f, "shoot@0.5").Add("siwang", 1f), "daiji");
			T part = go.GetComponent<T>();
			typeof(T).GetField("anim").SetValue(part, anim);
			typeof(T).GetField("xiuli").SetValue(part, Obj("xiuli", go));
			typeof(T).GetField("point").SetValue(part, Obj("point", go).transform);
			return part;
		}

		/// <summary>The fortress's pool: its shells (an obstacle that can be sent back), bolts and their flash.</summary>
		static GameObject YaosaiPool()
		{
			GameObject go = Obj("Boss_Yaosai_Pool");
			SpawnPool pool = go.AddComponent<SpawnPool>();
			pool.poolName = "Yaosai";
			Options(pool, new Func<string, GameObject>[] { Paodan, Nujian, n => Effect(n, "Yaosai") }, "Boss2_paodan", "Boss2_nujian", "Boss2_Nujianfashe");
			return go;
		}

		static GameObject Paodan(string name)
		{
			GameObject go = Body(name, "Disorder", true, typeof(Boss_Yaosai_Paodan));
			go.GetComponent<Rigidbody2D>().isKinematic = false;
			go.GetComponent<Boss_Yaosai_Paodan>().force = 6;
			return go;
		}

		static GameObject Nujian(string name)
		{
			GameObject go = Obj(name);
			Boss_Yaosai_Nujian bolt = go.AddComponent<Boss_Yaosai_Nujian>();
			bolt.speed = 8;
			bolt.jiantou = Obj("jiantou", go).AddComponent<SpriteRenderer>();
			return go;
		}

		/// <summary>
		/// The black dragon, played by its Animator: it flies in, then hovers and breathes fireballs,
		/// lays fire fruits and grabs, in turn; its near body is what can be hit. Dead, it falls, its
		/// chest opens with the gold, and it leaves.
		/// </summary>
		static GameObject Heiyanlong()
		{
			GameObject go = Obj("Boss_Heiyanlong");
			Animator animator = go.AddComponent<Animator>();
			go.AddComponent<AnimatorStates>().states = new[]
			{
				"feixing:3:xuanting|ToFeixing_Yuanjing@0",
				"xuanting:2:huoqiu|ToXuanting_Jinjing@0",
				"huoqiu:2:xuanting2|ToFire_Jinjing@0|SpawnHuoqiu@1",
				"xuanting2:2:huolongguo|ToXuanting_Jinjing@0",
				"huolongguo:3:zhuaqu|ToMine_Jinjing@0|SpawnHuolongguo@1.5",
				"zhuaqu:4:xuanting|ToShangsheng_Yuanjing@0|ToShangsheng_Jinjing@0|ToXiajiang_Yuanjing@2|ToXiajiang_Jinjing@2",
				"isDeath:6|ToZhuiluo_Yuanjing@0|SpwanGold@2|Death@5",
			};
			SkeletonAnimation far = Skeleton(go, "yuanjing", new SkeletonDataAsset().Add("feixing_yuanjing", 1f)
				.Add("zhuaqu_yuanjing_shangsheng", 1f).Add("zhuaqu_yuanjing_xiajiang", 1f).Add("zhuiluo", 1f), "feixing_yuanjing");
			SkeletonAnimation near = Skeleton(go, "jinjing", new SkeletonDataAsset().Add("xuanting", 1f).Add("xiangzi_shangsheng", 1f)
				.Add("xiangzi_xiajiang", 1f).Add("huoqiu", 1f).Add("huolongguo", 1f), "xuanting");
			near.transform.localPosition = new Vector3(-9, 1.5f, 0);
			GameObject body = Body("body", "Boss", true, typeof(Boss_Heiyanlong));
			body.transform.SetParent(near.transform, false);
			body.GetComponent<Boss_Heiyanlong>().anim = animator;
			SkeletonAnimation chest = Skeleton(go, "baoxiang", new SkeletonDataAsset().Add("budong", 1f).Add("dakai", 1f), "budong");
			chest.transform.localPosition = new Vector3(-9, -2.5f, 0);
			Boss_Heiyanlong_AnimState state = go.AddComponent<Boss_Heiyanlong_AnimState>();
			state.yuanjingAnim = far;
			state.jinjingAnim = near;
			state.baoxiangAnim = chest;
			state.baoxiang = chest.transform;
			return go;
		}

		/// <summary>The dragon's pool: fire fruits that creep at the house, fireballs that hits on their top or bottom turn aside.</summary>
		static GameObject HeiyanlongPool()
		{
			GameObject go = Obj("Boss_Heiyanlong_Pool");
			SpawnPool pool = go.AddComponent<SpawnPool>();
			pool.poolName = "Heiyanlong";
			Options(pool, new Func<string, GameObject>[] { n => Body(n, "Boss", true, typeof(Boss_Heiyanlong_huolongguo)), Huoqiu },
				"Boss_Heiyanlong_huolongguo", "Boss_Heiyanlong_huoqiu");
			return go;
		}

		static GameObject Huoqiu(string name)
		{
			GameObject go = Obj(name);
			Boss_Heiyanlong_huoqiu ball = go.AddComponent<Boss_Heiyanlong_huoqiu>();
			ball.speed = 3;
			ball.anim = go.AddComponent<Animator>();
			// It bursts on the Animator's "Baozha" and goes back to the pool at the end of the clip.
			go.AddComponent<AnimatorStates>().states = new[] { "feixing:0", "Baozha:0.5|PoolDespawn@0.5" };
			ObjectAnimeState back = go.AddComponent<ObjectAnimeState>();
			back.poolName = "Heiyanlong";
			back.trans = go.transform;
			ball.top = BallSide(go, "top", new Vector3(0, 0.3f, 0), 15);
			ball.bottom = BallSide(go, "bottom", new Vector3(0, -0.3f, 0), -15);
			return go;
		}

		static Collider2D BallSide(GameObject ball, string name, Vector3 at, float turn)
		{
			GameObject go = Body(name, "Boss", true, typeof(Boss_Heiyanlong_huoqiuRotate));
			go.transform.SetParent(ball.transform, false);
			go.transform.localPosition = at;
			go.GetComponent<Boss_Heiyanlong_huoqiuRotate>().z = turn;
			return go.GetComponent<Collider2D>();
		}
	}
}
