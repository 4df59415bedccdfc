using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class Splashscreen : MonoBehaviour
{
    private const int startAction = 4;

    public RawImage image;
    public VideoClip videoToPlay;

    public VideoPlayer videoPlayer; //The video player that shows the clip. 
    private VideoSource videoSource; //The source of the video. 
    public AudioSource audioSource; //The source of the video's audio. 

    private Rewired.Player myPlayer;
    private bool startedVideo;

    // Start is called before the first frame update
    void Start()
    {
        // The coroutine runs up to its first yield before myPlayer is set; Update cannot run until
        // after Start, so myPlayer is set before it is read.
        StartCoroutine(playVideo());
        myPlayer = Rewired.ReInput.players.GetPlayer(0);
    }

    IEnumerator playVideo()
    {
        // The components are created here, so any VideoPlayer or AudioSource assigned in the
        // inspector are replaced.
        videoPlayer = gameObject.AddComponent<VideoPlayer>();
        audioSource = gameObject.AddComponent<AudioSource>();

        #region videoplayercomposition
        //Set the Video Player Component. 
        videoPlayer.playOnAwake = false; //The video must not start on its own when the component awakens. 
        audioSource.playOnAwake = false; //The same for the audio source. 
        audioSource.Pause(); //This pauses the audio source. 

        //Setting the video player components. 
        videoPlayer.source = VideoSource.VideoClip; //Sets the source of the video, in this case a VideoClip. 
        videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource; //The audio is routed to an audio source. 
        videoPlayer.EnableAudioTrack(0, true); //Enables the audio track at index 0. 
        videoPlayer.SetTargetAudioSource(0, audioSource); //Routes the audio track at index 0 to the attached audio source. 

        //Finally attach the clip to the video player. 
        videoPlayer.clip = videoToPlay;

        //Prepare the video; its target is going to be the RawImage.
        videoPlayer.Prepare();

        #endregion 

        WaitForSeconds waitTime = new WaitForSeconds(.1f);

        // Poll every tenth of a second until the clip is prepared; the texture is only valid after
        // this.
        while (!videoPlayer.isPrepared)
        {
            yield return waitTime; //this waits for .1 seconds or 1 tenth of a second. 
        }

        image.texture = videoPlayer.texture;
        image.color = Color.white; //The raw image has to be white so the video is shown with its own colors. 

        videoPlayer.Play(); //The video is played on the raw image, so no camera is needed. 
        audioSource.Play(); //Plays the video's audio. 
        startedVideo = true;
    }

    private void Update()
    {
        // Space or the start action skips the video at any time, even while it is still preparing.
        if(Input.GetKeyDown(KeyCode.Space) || myPlayer.GetButtonDown(startAction))
        {
            LoadMainMenu();
        }
        else if(startedVideo && !videoPlayer.isPlaying)
        {
            LoadMainMenu();
        }
    }

    private void LoadMainMenu()
    {
        SceneManager.LoadScene(1);
    }
}
