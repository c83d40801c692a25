// Stand-in for the Unity player: the store window and the book's hero and enemy art, built in code with the game's real scripts.
using UnityEngine;
using static Player.Make;

namespace Player
{
	static partial class Prefabs
	{
		/// <summary>The store window (Prefabs/UI/StoreUI) and the book's art (Prefabs/Book/...).</summary>
		static GameObject StoreAndBook(string path)
		{
			// The book's animated art: blank, named after the hero or enemy.
			if (path.StartsWith("Prefabs/Book/")) return Obj(path.Substring("Prefabs/Book/".Length));
			if (path != "Prefabs/UI/StoreUI") return null;
			GameObject ui = Obj("StoreUI");
			StoreManager store = ui.AddComponent<StoreManager>();
			store.closeBtn = Obj("closeBtn", ui).AddComponent<UIButton>();
			// One item a product of the platform's list: 0 to 2 the packs, 3 to 7 the rings.
			store.items = new GameObject[8];
			for (int i = 0; i < store.items.Length; i++)
			{
				GameObject item = Obj("item" + i, ui);
				foreach (string label in new[] { "Name", "Price", "Info" }) Obj(label, item).AddComponent<UILabel>();
				item.AddComponent<UIButton>();
				if (i >= 3) item.AddComponent<RingButton>().id = i;
				store.items[i] = item;
			}
			return ui;
		}
	}
}
