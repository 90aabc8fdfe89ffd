/*
 * Applies the stored character choice when the scene starts. It reads "PlayerIndex" from
 * PlayerPrefs, activates the matching one of ten Player objects and hides the other nine, then
 * sets the platform, the vfx object and the skybox for that choice. Indices 0 to 7 share platform
 * 0, vfx 0 and skybox1; index 8 uses platform 2, vfx 2 and skybox1; index 9 uses platform 1, vfx 1
 * and skybox2. Any other value matches no branch, so the objects keep their active states from the
 * scene and the skybox is not changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    public GameObject[] Player;
    public GameObject[] Platform;
    public GameObject[] vfx;

    public Material skybox1;
    public Material skybox2;

    void Start()
    {
        // An unset key reads as 0, so the first character is the default. Each else-if reads the
        // key again, but the value does not change in between, so only one branch runs.
        if(PlayerPrefs.GetInt("PlayerIndex")==0)
        {
            // Each branch turns on its own entry and turns off the other nine, so Player needs at
            // least ten elements, Platform three and vfx three.
            Player[0].SetActive(true);
            Player[1].SetActive(false);
            Player[2].SetActive(false);
            Player[3].SetActive(false);
            Player[4].SetActive(false);
            Player[5].SetActive(false);
            Player[6].SetActive(false);
            Player[7].SetActive(false);
            Player[8].SetActive(false);
            Player[9].SetActive(false);

            // The shared setup for indices 0 to 7: the first platform and the first vfx only.
            Platform[0].SetActive(true);
            Platform[1].SetActive(false);
            Platform[2].SetActive(false);

            vfx[0].SetActive(true);
            vfx[1].SetActive(false);
            vfx[2].SetActive(false);

            // RenderSettings.skybox sets the skybox for the active scene, so it has to be assigned
            // again after each scene load, as this Start does.
            RenderSettings.skybox = skybox1;
        }

        else if (PlayerPrefs.GetInt("PlayerIndex") == 1)
        {
            // Index 1 differs from index 0 only in which Player entry is turned on.
            Player[1].SetActive(true);
            Player[0].SetActive(false);
            Player[2].SetActive(false);
            Player[3].SetActive(false);
            Player[4].SetActive(false);
            Player[5].SetActive(false);
            Player[6].SetActive(false);
            Player[7].SetActive(false);
            Player[8].SetActive(false);
            Player[9].SetActive(false);

            Platform[0].SetActive(true);
            Platform[1].SetActive(false);
            Platform[2].SetActive(false);

            vfx[0].SetActive(true);
            vfx[1].SetActive(false);
            vfx[2].SetActive(false);

            RenderSettings.skybox = skybox1;
        }

        else if(PlayerPrefs.GetInt("PlayerIndex") == 2)
        {
            // Index 2: the same as index 0 except for the active Player entry.
            Player[2].SetActive(true);
            Player[1].SetActive(false);
            Player[0].SetActive(false);
            Player[3].SetActive(false);
            Player[4].SetActive(false);
            Player[5].SetActive(false);
            Player[6].SetActive(false);
            Player[7].SetActive(false);
            Player[8].SetActive(false);
            Player[9].SetActive(false);

            Platform[0].SetActive(true);
            Platform[1].SetActive(false);
            Platform[2].SetActive(false);

            vfx[0].SetActive(true);
            vfx[1].SetActive(false);
            vfx[2].SetActive(false);

            RenderSettings.skybox = skybox1;
        }

        else if (PlayerPrefs.GetInt("PlayerIndex") == 3)
        {
            // Index 3 follows the same pattern, with Player[3] on and all others off.
            Player[3].SetActive(true);
            Player[0].SetActive(false);
            Player[1].SetActive(false);
            Player[2].SetActive(false);
            Player[4].SetActive(false);
            Player[5].SetActive(false);
            Player[6].SetActive(false);
            Player[7].SetActive(false);
            Player[8].SetActive(false);
            Player[9].SetActive(false);

            Platform[0].SetActive(true);
            Platform[1].SetActive(false);
            Platform[2].SetActive(false);

            vfx[0].SetActive(true);
            vfx[1].SetActive(false);
            vfx[2].SetActive(false);

            RenderSettings.skybox = skybox1;
        }

        else if (PlayerPrefs.GetInt("PlayerIndex") == 4)
        {
            // Index 4 follows the same pattern, with only Player[4] on.
            Player[4].SetActive(true);
            Player[0].SetActive(false);
            Player[1].SetActive(false);
            Player[2].SetActive(false);
            Player[3].SetActive(false);
            Player[5].SetActive(false);
            Player[6].SetActive(false);
            Player[7].SetActive(false);
            Player[8].SetActive(false);
            Player[9].SetActive(false);

            Platform[0].SetActive(true);
            Platform[1].SetActive(false);
            Platform[2].SetActive(false);

            vfx[0].SetActive(true);
            vfx[1].SetActive(false);
            vfx[2].SetActive(false);

            RenderSettings.skybox = skybox1;
        }

        else if (PlayerPrefs.GetInt("PlayerIndex") == 5)
        {
            // Index 5: the calls that turn others off are listed in a different order, but they
            // still cover all nine other entries.
            Player[5].SetActive(true);
            Player[0].SetActive(false);
            Player[1].SetActive(false);
            Player[2].SetActive(false);
            Player[4].SetActive(false);
            Player[3].SetActive(false);
            Player[6].SetActive(false);
            Player[7].SetActive(false);
            Player[8].SetActive(false);
            Player[9].SetActive(false);

            Platform[0].SetActive(true);
            Platform[1].SetActive(false);
            Platform[2].SetActive(false);

            vfx[0].SetActive(true);
            vfx[1].SetActive(false);
            vfx[2].SetActive(false);

            RenderSettings.skybox = skybox1;
        }

        else if (PlayerPrefs.GetInt("PlayerIndex") == 6)
        {
            // Index 6: again all nine others are turned off, with Player[3] listed late.
            Player[6].SetActive(true);
            Player[0].SetActive(false);
            Player[1].SetActive(false);
            Player[2].SetActive(false);
            Player[4].SetActive(false);
            Player[5].SetActive(false);
            Player[3].SetActive(false);
            Player[7].SetActive(false);
            Player[8].SetActive(false);
            Player[9].SetActive(false);

            Platform[0].SetActive(true);
            Platform[1].SetActive(false);
            Platform[2].SetActive(false);

            vfx[0].SetActive(true);
            vfx[1].SetActive(false);
            vfx[2].SetActive(false);

            RenderSettings.skybox = skybox1;
        }

        else if (PlayerPrefs.GetInt("PlayerIndex") == 7)
        {
            // Index 7 is the last character that still uses the first platform, vfx and skybox.
            Player[7].SetActive(true);
            Player[0].SetActive(false);
            Player[1].SetActive(false);
            Player[2].SetActive(false);
            Player[4].SetActive(false);
            Player[5].SetActive(false);
            Player[3].SetActive(false);
            Player[6].SetActive(false);
            Player[8].SetActive(false);
            Player[9].SetActive(false);

            Platform[0].SetActive(true);
            Platform[1].SetActive(false);
            Platform[2].SetActive(false);

            vfx[0].SetActive(true);
            vfx[1].SetActive(false);
            vfx[2].SetActive(false);

            RenderSettings.skybox = skybox1;
        }

        else if (PlayerPrefs.GetInt("PlayerIndex") == 8)
        {
            // Index 8 is the first choice with a different environment, as the platform and vfx
            // lines below show.
            Player[8].SetActive(true);
            Player[0].SetActive(false);
            Player[1].SetActive(false);
            Player[2].SetActive(false);
            Player[4].SetActive(false);
            Player[5].SetActive(false);
            Player[3].SetActive(false);
            Player[7].SetActive(false);
            Player[6].SetActive(false);
            Player[9].SetActive(false);

            // Platform 2 replaces the shared platform 0, so both others must be turned off here.
            Platform[0].SetActive(false);
            Platform[1].SetActive(false);
            Platform[2].SetActive(true);

            // vfx 2 matches platform 2; the order of these three calls does not matter because
            // they all run in the same frame.
            vfx[0].SetActive(false);
            vfx[2].SetActive(true);
            vfx[1].SetActive(false);

            RenderSettings.skybox = skybox1;
        }

        else if (PlayerPrefs.GetInt("PlayerIndex") == 9)
        {
            // Index 9 is the only choice that changes the skybox.
            Player[9].SetActive(true);
            Player[0].SetActive(false);
            Player[1].SetActive(false);
            Player[2].SetActive(false);
            Player[4].SetActive(false);
            Player[5].SetActive(false);
            Player[3].SetActive(false);
            Player[7].SetActive(false);
            Player[8].SetActive(false);
            Player[6].SetActive(false);

            // Platform 1 and vfx 1 are used only by this index.
            Platform[0].SetActive(false);
            Platform[2].SetActive(false);
            Platform[1].SetActive(true);

            vfx[0].SetActive(false);
            vfx[1].SetActive(true);
            vfx[2].SetActive(false);


            // skybox2 is used only here; every other index sets skybox1.
            RenderSettings.skybox = skybox2;
        }
    }
}
