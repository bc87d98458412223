/// <summary>
/// Queues the daily bonus popup only once the game is fully loaded and the user is in their own
/// den. Otherwise it stores the bonus level, with -1 meaning none pending. GameInitted retries a
/// stored level, which stays pending if the conditions still fail.
/// </summary>
class DailyBonusControl
{
    static int _waitingForGameToInit = -1;

    public static void GameInitted()
    {
        if( _waitingForGameToInit >= 0 )
        {
            DailyBonusControl.ShowDailyBonus( _waitingForGameToInit );
        }
    }

    public static void ShowDailyBonus( int bonusLevel )
    {
        if( SceneControl.gameFullyLoaded && UserControl.IsMyDen )
        {
            MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem( new SequentialPopupItem{ seqType = SequentialPopupType.DailyBonus, value = bonusLevel } );
            _waitingForGameToInit = -1;
        }
        else
        {
            _waitingForGameToInit = bonusLevel;
        }
    }
}
