using UnityEngine;

namespace live2d.framework
{
	///
	/// OpenGL用マトリクスで制限付きのもの
	/// 
	public class L2DModelMatrix : L2DMatrix44 {
		

		/// <summary>
		/// Model size in model units. The edge and centre helpers multiply it by the current scale,
		/// so call setHeight or setWidth before them.
		/// </summary>
		private float width ;
		private float height ;

		
		///
		/// コンストラクタ
		/// 
		/// @param w
		///            X座標 ONE分の値
		/// @param h
		///            Y座標 ONE分の値
		/// 
		public L2DModelMatrix (float w, float h)
		{
			width = w;
			height = h;
		}
		
		///
		///  位置を設定する。
		/// 
		/// @param x
		/// @param y
		/// 
		public void setPosition (float x, float y)
		{
			translate (x, y);
		}
		
		///
		///  中心位置を設定する。
		/// 
		/// @param x
		/// @param y
		/// 
		public void setCenterPosition (float x, float y)
		{
			// Example: width 2 at scaleX 0.5 spans 1 unit, so centring at x = 0 passes -0.5.
			float localX = width * getScaleX();
			float localY = height * getScaleY();
			translate (x - localX / 2, y - localY / 2);
			
		}
		
		
		///
		/// y位置が画面の上に来るように調整する
		/// 
		/// @param y
		/// 
		public void top (float y)
		{
			setY (y);
		}
		
		///
		/// y位置が画面の下に来るように調整する
		/// 
		/// @param y
		/// 
		public void bottom (float y)
		{
			// After setHeight, scaleY is negative, so h is negative and the offset reverses.
			// Height 1000 with setHeight(2) gives h = -2, and bottom(-1) passes 1.
			float h = height * getScaleY();
			translateY (y - h);
		}
		
		
		///
		/// x位置が画面の左に来るように調整する
		/// 
		/// @param x
		/// 
		public void left (float x)
		{
			setX (x);
		}
		
		///
		/// x位置が画面の右に来るように調整する
		/// 
		/// @param x
		/// 
		public void right (float x)
		{
			float w = width * getScaleX();
			translateX (x - w);
		}
		
		///
		/// x位置が画面のセンターに来るように調整する
		/// 
		/// @param x
		/// 
		public void centerX (float x)
		{
			float w = width * getScaleX();
			translateX (x - w / 2);
		}
		
		///
		/// y位置が画面のセンターに来るように調整する
		/// 
		/// @param y
		/// 
		public void centerY (float y)
		{
			float h = height * getScaleY();
			translateY (y - h / 2);
		}
		
		
		///
		/// X位置の調整
		/// 
		/// @param x
		/// 
		public void setX (float x)
		{
			translateX (x);
		}
		
		///
		/// Y位置の調整
		/// 
		/// @param y
		/// 
		public void setY (float y)
		{
			translateY (y);
		}
		
		///
		/// 表示を縦に画面いっぱいに表示させる。このとき実際の表示の比率に関してはこの関数では関知しない。
		/// 
		/// @param h
		/// 
		public  void setHeight (float h)
		{
			// A zero height gives an infinite scale. Example: height 1000 and h 2 give s = 0.002,
			// so scale(0.002, -0.002).
			float s = h / height;
			float ss = -s; // ひっくり返っているので直す
			scale (s, ss);
		}
		
		///
		/// 表示を横に画面いっぱいに表示させる。このとき実際の表示の比率に関してはこの関数では関知しない。
		/// 
		/// @param w
		/// 
		public  void setWidth (float w)
		{
			// Sized from the width instead of the height. Both axes get the same magnitude, so the
			// aspect ratio is kept.
			float s = w / width;
			float ss = -s; // ひっくり返っているので直す
			scale (s, ss);
		}
	}

}
