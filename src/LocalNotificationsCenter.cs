/// <summary>
/// Ids of the local notifications, as AppController.GetNotification returns them.
/// </summary>
public enum LocalNotificationsCenter
{
	DailyBonus,
	TempBooster30m,
	TempBooster30m2,
	TempBooster2h,
	TimeWaitsForNooneNoticationId,
	FiveMinutesNoticationId,
	MapMaxXtoreNoticationId,
	forgot_solution_on_last_levelNoticationId
}
