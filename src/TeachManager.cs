/*
 * Base for tutorial dialogs: a subclass calls ReastWriter to open the label, then TextWriter for
 * each line, which the typewriter types out. FinishWriter, hooked to the typewriter's finish
 * event, raises textID and shows the arrow. Awake hides the dialog parts, loads four portraits and
 * then runs the subclass's OnAwake.
 */
using UnityEngine;

public abstract class TeachManager : MonoBehaviour
{
	private string _TextName;
	[HideInInspector]
	public TypewriterEffect writer;
	[HideInInspector]
	public int textID;
	private bool isSet;
	private bool isWriter;

	public UIButton continueBtn;
	public UILabel textLabel;
	public UILabel textName;
	public UITexture textImage;
	public GameObject arrow;
	public GameObject[] cols;

	/// <summary>
	/// Indexed by TextImage.iamgeName: 0-2 are hero portraits, 3 is the guard.
	/// </summary>
	private Texture2D[] headImage = new Texture2D[4];
	public struct TextImage{//这个结构体就是用来储存后续需要的文字
		public string text;
		public int iamgeName;
		public TextImage(string t,int i)
		{
			text = t;
			iamgeName = i;
		}
	}

	private void Awake(){
		textID = 0;
		isWriter = false;
		continueBtn.gameObject.SetActive(false);
		textLabel.gameObject.SetActive(false);
		arrow.SetActive(false);
		headImage[0] = Resources.Load("Textures/HeroImage/Huoqiangshou") as Texture2D;
		headImage[1] = Resources.Load("Textures/HeroImage/Lianjinshi") as Texture2D;
		headImage[2] = Resources.Load("Textures/HeroImage/Monv") as Texture2D;
		headImage[3] = Resources.Load("Textures/EnemyImage/Teach_Shibing") as Texture2D;
		writer = textLabel.GetComponent<TypewriterEffect>();
		OnAwake();
	}
	
	public abstract void OnAwake();

	public void TextWriter(TextImage ti){
		// While a line is typing, this call only completes it, and the passed text is ignored.
		// FinishWriter clears isWriter first, so a finish event from writer.Finish does nothing
		// more and textID rises once.
		if (isWriter) {
			FinishWriter();
			writer.Finish();
		} 
		else {
			isWriter = true;
			textLabel.text = ti.text;
			textImage.mainTexture = headImage[ti.iamgeName];
			// An iamgeName outside 0-3 already fails at the headImage lookup above.
			switch(ti.iamgeName)
			{
			case 0:_TextName = "贝尔莉亚";
				break;
			case 1:_TextName = "悠悠";
				break;
			case 2:_TextName = "利兹贝尔";
				break;
			case 3:_TextName = "卫兵";
				break;
			}
			textName.text = _TextName;
			writer.ResetToBeginning ();
			arrow.SetActive(false);
			// ReastWriter removed the handler, so the first line after a reset attaches
			// FinishWriter again, once.
			if(isSet){
				isSet = false;
				EventDelegate.Set(writer.onFinished,FinishWriter);
			}
		}
	}

	/// <summary>
	/// Must precede the first TextWriter. isSet starts false, so without a reset FinishWriter is
	/// never attached.
	/// </summary>
	public void ReastWriter(){
		textID = 0;
		isWriter = false;
		isSet = true;
		EventDelegate.Remove (writer.onFinished, FinishWriter);
		textLabel.gameObject.SetActive (true);
	}

	public void CloseWriter(){
		textLabel.gameObject.SetActive (false);
		continueBtn.gameObject.SetActive (false);
		arrow.SetActive (false);
	}

	private void FinishWriter(){
		if (isWriter) {
			isWriter = false;
			textID++;
			arrow.SetActive(true);
		}
	}

}
