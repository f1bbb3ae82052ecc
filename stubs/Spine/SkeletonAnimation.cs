// Stand-in for the Spine runtime's SkeletonAnimation component in the game's build: it holds an
// AnimationState from construction and advances it with the frame time while it is active.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public Spine.AnimationState state = new Spine.AnimationState();

		void Update()
		{
			state.Update(Time.deltaTime);
		}
	}
}
