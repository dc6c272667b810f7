/*
 * Wanders the object's local position toward random goals inside a fixed rectangle. Each Update
 * first picks a new goal if the scheduled time has passed. It then steps toward the current goal
 * at constant speed and stops once within 0.5 units. It stays idle until the next pick, which is
 * scheduled 3 to 20 seconds after the previous one.
 */
namespace naichilab
{
	using UnityEngine;

	public class CharacterAreaMove : MonoBehaviour
	{
		const int MOVE_AREA_MIN_X = 32;												// キャラの画面での動くおおよそのX位置最小値
		const int MOVE_AREA_MAX_X = 480 + 128;										// キャラの画面での動くおおよそのX位置最大値
		const int MOVE_AREA_MIN_Y = 0;												// キャラの画面での動くおおよそのY位置最小値
		const int MOVE_AREA_MAX_Y = 60;												// キャラの画面での動くおおよそのY位置最大値
		private float nextGoalMoveAt;												// キャラが次に目標地点を変更するタイミング
		private Vector3 goal = Vector3.zero;										// キャラが目指す地点
		private float speed = 20f;													// キャラの移動速度
		private bool moving = true;													// キャラが動いているかどうか

		private void Start()
		{
			// Zero makes the first Update pick a goal at once.
			nextGoalMoveAt = 0;
		}

		private void Update()
		{
			if (nextGoalMoveAt < Time.time)
			{
				MoveGoal();
			}

			if (!moving)
			{
				return;
			}

			Vector3 diff = goal - transform.localPosition;
			// Each step is speed times frame time along the unit direction, e.g. 20 × 0.016 = 0.32
			// units per frame at 60 fps.
			Vector3 nextPosition = transform.localPosition + (diff.normalized * speed * Time.deltaTime);
			transform.localPosition = nextPosition;

			if (diff.magnitude <= 0.5f)
			{
				moving = false;
			}
		}

		private void MoveGoal()
		{
			// The integer form of Random.Range excludes the maximum, so x runs from 32 to 607 and
			// y from 0 to 59.
			int x = UnityEngine.Random.Range(MOVE_AREA_MIN_X, MOVE_AREA_MAX_X);
			int y = UnityEngine.Random.Range(MOVE_AREA_MIN_Y, MOVE_AREA_MAX_Y);
			goal = new Vector3(x, y, 0);
			nextGoalMoveAt = Time.time + UnityEngine.Random.Range(3.0f, 20.0f);
			moving = true;
		}
	}
}
