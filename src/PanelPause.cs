/*
 * Resume toggles Time.timeScale between paused (0) and normal (1); any other scale becomes 1.
 */
using UnityEngine;
public class PanelPause : Panel
{
    
    public void Resume() {

        if(Time.timeScale == 1){
            Time.timeScale = 0;
        }
        else{
            Time.timeScale = 1;
        }
    }
}
