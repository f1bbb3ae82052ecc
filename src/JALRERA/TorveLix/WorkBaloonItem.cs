/*
 * Shows a work entry as a tappable balloon. Assigning Work fills the label and picks each balloon
 * image's sprite by rank, and each tap fades the balloon. The last tap disables the button and
 * passes the held WorksRow to WorkCompleted. Awake must run before Work is set, since the setter
 * reads the sprite table Awake builds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using JALRERA.UI.uGUI;
using Google2u;

namespace JALRERA.TorveLix {
	/// <summary>
	/// 作業もといWorksRowのGameName, Rank, Tapをインスペクターから設定するとバルーンが出てくるアイテムコントローラ
	/// WorkCompleted()は直前で持っていたWorkRowの値を返すのでDebugでも一緒
	/// </summary>
	public class WorkBaloonItem : JALRERA.UI.ContentChildren {

		[SerializeField] private List<Image> _imgBaloons;
		[SerializeField] private Text _txtWork;
		[SerializeField] private Animator _animator;
		private uGUIRichOutline _txtOutline;


		//Rankごとの画像リストを3つ
		//1(白) 2(青) 3(紫) 4(赤)

		[SerializeField]private List<Sprite> _rankBaloon1;
		[SerializeField]private List<Sprite> _rankBaloon2;
		[SerializeField]private List<Sprite> _rankBaloon3;


		/// <summary>
		/// Outer index matches the balloon image index; inner index is rank minus one.
		/// </summary>
		private List<List<Sprite>> _ranksBaloon;

		[SerializeField]private ParticleSystemRenderer _particleSystemRenderer;

		private int _tapCounter;

		private WorksRow _work;
		public WorksRow Work {
			get {
				return _work;
			} set {
				_work = value;
				_tapCounter = _work.TapCount();
				_txtWork.text = _work._GameName;
				_imgBaloons.ForEach(image =>
				{
					int
					index = _imgBaloons.IndexOf(image);
					// For example, rank 2 on the second image takes _rankBaloon2[1].
					image.sprite = _ranksBaloon[index][_work._Rank - 1];
				});
			}
		}

		public Action<WorksRow> WorkCompleted;

		protected override void Awake()
		{
			base.Awake();
			_ranksBaloon = new List<List<Sprite>>() {_rankBaloon1,_rankBaloon2,_rankBaloon3};
			foreach(Material material in _particleSystemRenderer.materials)
			{
				Debug.Log("Shader Name :" + material.shader.name);
				// Every particle material gets the shader found by this name.
				material.shader = Shader.Find("Particles/Alpha Blended");
			}
		}
		private void Start()
		{
			_animator.enabled = true;
			_txtOutline = _txtWork.GetComponent<uGUIRichOutline>();
			// The balloon is mirrored at or left of x 0, and the label is mirrored again so its
			// text still reads forward.
			if(this.transform.position.x <= 0)
			{
				Flip();
			}
		}

		private void Flip()
		{
			this.transform.localScale = new Vector3(-1,1,1);
			_txtWork.transform.localScale = new Vector3(-1,1,1);
		}
		public void Complete()
		{
			// Turning off the button stops any further clicks once the work is complete.
			this.GetComponent<Button>().enabled = false;
			_animator.SetTrigger("Push");
			_animator.SetTrigger("End");
		}

		public void OnClickWorkBaloon()
		{
			_animator.SetTrigger("Push");
			_tapCounter--;
			// With TapCount 3 the counter goes 2, 1, 0, and the fourth tap completes.
			if(_tapCounter < 0)
			{
				Complete();
				WorkCompleted?.Invoke(_work);
			} else {
				// With TapCount 3, alpha falls from about 0.92 after the first tap to 0.25 when
				// the counter reaches 0.
				float aColor = (float)_tapCounter / (float)_work.TapCount() + 0.25f;
				foreach(Image image in _imgBaloons)
				{
					Color leColor0 = image.color;
					leColor0.a = aColor;

					image.color = leColor0;
				}
				Color leColor1 = _txtWork.color;
				leColor1.a = aColor;
				_txtWork.color = leColor1;
				Color leColor2 = _txtOutline.effectColor;
				leColor2.a = aColor;

				_txtOutline.effectColor = leColor2;
			}
		}


	}
}
