/*
 * Cycles a spectator camera through randomly chosen animation clips. StartPlay shows and enables
 * the camera and picks a clip. Update switches to another random clip, possibly the same one, once
 * the current clip's entry in animationTimes has elapsed. PausePlay stops the cycle and disables
 * the camera.
 */
using UnityEngine;

public class CameraWatchCtr : MonoBehaviour
{
    public Camera playCamera;

    private Animation camAnimation;

    public float[] animationTimes = new float[] { 10, 10, 10 };
    private string[] animationNames = new string[]{ "cam_02", "cam_03" ,"cam_04" };
    private int curPlayId;
    private float playTime;

    private bool playAnimation= false;



    private void PlayRandom()
    {
        playTime = 0;
        // Random.Range with ints excludes 3, so the index is 0 to 2 and animationTimes needs at
        // least three entries.
        curPlayId = Random.Range(0, 3);
        string curAniName = animationNames[curPlayId];
        camAnimation[curAniName].time = 0;
        camAnimation.Play(curAniName);
        playAnimation = true;
    }

    public void StartPlay()
    {
        Util3D.SetItemVisible(playCamera.gameObject, true);
        // The Animation component is cached here, and Update does nothing until StartPlay has set
        // playAnimation.
        camAnimation = playCamera.GetComponent<Animation>();
        playCamera.enabled = true;
        PlayRandom();
    }

    public void PausePlay()
    {
        playAnimation = false;
        playCamera.enabled = false;
    }

    private void PlayNext()
    {
        PlayRandom();
    }


    private void Update_PlayAnimaiton()
    {
        if (!playAnimation)
        {
            return;
        }
        if (playTime >= animationTimes[curPlayId])
        {
            PlayNext();
        }
        playTime += Time.deltaTime;
    }

    private void Update()
    {
        Update_PlayAnimaiton();
    }
}
