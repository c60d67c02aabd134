using UnityEngine;

namespace BrivaVia{
public class AchievementManager : MonoBehaviour {

	//Manager for other achievements
	public AbstractAchievement[] Achievements;
}
}
