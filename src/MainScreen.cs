/*
 * Main menu screen whose garage button handler asks the shared ScreenManager instance to switch to
 * GarageScreen.
 */
using UnityEngine;

public class MainScreen : BaseScreen
{
    #region METHODS

    public void OnGarageButtonClicked()
    {
        ScreenManager.Instance.ShowScreen<GarageScreen>();
    }
    public void OnRaceButtonClicked()
    {
    }
    public void OnTournamentButtonClicked()
    {
    }
    public void OnAcrobaticsButtonClicked()
    {
    }
    public void OnMultiplayerButtonClicked()
    {
    }
    #endregion METHODS
}
