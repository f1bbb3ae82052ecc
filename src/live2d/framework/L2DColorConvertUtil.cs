using System;
using UnityEngine;
using live2d.framework;


namespace live2d.framework
{

	public class L2DColorConvertUtil
	{
		
		///
		/// hsl変換用の行列を作成する
		/// 
		/// @param hue
		/// @param sat
		/// @param light
		/// @return
		/// 
		public static  L2DMatrix44 CreateHslMatrix (float hue, float sat, float light)
		{
			
			//   hsl変換用に以下の行列を作成
			//  
			//     (Wr,Wg,Wb)
			//  H:(Wr,Wg,Wb)
			//     (Wr,Wg,Wb)
			//  
			//     (1,0,0)
			//  S:(0,c,s)
			//     (0,-s,c)
			//  
			//  
			//     (L,0,0)
			//  L:(0,L,0)
			//     (0,0,L)
			// 
			// 上記の頭文字をとって　hLS・hLS・Lと計算すればOK

			
			UnityEngine.Vector3 axisW = new UnityEngine.Vector3(1,1,1);// 色相回転軸							
			UnityEngine.Vector3 axisY = new UnityEngine.Vector3(1,0,0); // 色相回転軸計算用にY軸を作る

			// Normalised so the hue rotation turns about the grey diagonal, where r = g = b.
			axisW.Normalize () ;

			L2DMatrix44 hlsM = new L2DMatrix44 () ;// もとの行列


			hlsM.multRotate (hue,axisW) ;// 色相調整


			UnityEngine.Vector3 axis = UnityEngine.Vector3.Cross (axisW,axisY) ;// 色相を地肌の色に設定する直交2軸を作る
			
			axis.Normalize();
			
			// The angle between (1,1,1) and (1,0,0) is about 54.74 degrees, so theta is about
			// -0.955 radians. The rotate calls below convert it back to degrees.
			float theta = (-UnityEngine.Vector3.Angle (axisW,axisY)/180.0f*Mathf.PI) ;// 見やすくする行列を原点に持っていくための回転行列
			float s;
			// sat 30 gives s = 1.3 and sat -30 gives s = 0.7; -100 gives 0, a grey.
			if (sat > 0) {
				s=1.0f+0.01f * sat ;			
			}else {
				s=1.0f + 0.01f * sat ;
				
			}
			
			hlsM.multRotate(theta*180/Mathf.PI ,axis) ;// 色相を地肌の色に設定するために原点に持っていく
			hlsM.multScale(1,s,s) ;// Sを設定
			hlsM.multRotate(-theta*180/Mathf.PI ,axis) ;// さっきもとに戻す
			
			// light 50 gives l = 0.5 and ml = 0.5. light 0 takes the else branch with ml = 1, so
			// the matrix is unchanged. light -50 scales by 0.5.
			float l = light * 0.01f ;//　適当に拡大率考える

			if ( l>0.0f) {
				float ml  = 1-l;
				hlsM.multTranslate (1,1,1);//　LSHSを=1, 0 ,0に持ってくる。0.1場合は10
				hlsM.multScale(ml,ml,ml);// Lを0 0 0に持ってくる 1.0 0.5 0.5ずつ
				hlsM.multTranslate (-1,-1,-1);// 元の位置は 1Δ ,0.5Δ ,0.5Δ  ,ただし1.0 0.0 0.0は等倍のまま
			}else {
				float ml = 1+l;//0.5
				hlsM.multScale(ml,ml,ml);// Lを0 0 0に持ってくる 0.5 0,0
			}
			
			return hlsM;
		}
	}

}
