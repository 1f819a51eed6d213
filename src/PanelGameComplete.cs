/*
 * Lets the game-complete panel reset the user's data through ResetGame.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelGameComplete : Panel
{

    public ScriptableUser scriptableUser;


    public void ResetGame() {
        scriptableUser.Reset();
    }
	
}
