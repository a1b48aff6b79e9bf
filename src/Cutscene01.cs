/*
 * Plays a timed intro cutscene as a chain of coroutines, then loads the scene named "Level1". Each
 * step switches cameras, changes music or shows a dialog, waits a fixed time, and then starts the
 * next step, so the waits set the pacing. The steps share the four cameras' enabled flags and the
 * single audio source on ExteriorCam, which plays all three clips. The dialog objects are looked
 * up by name as the chain reaches them, so each must still exist then. The waits add up to about
 * 46.6 seconds before the level loads.
 */
using System;
using UnityEngine;

[Serializable]
public class Cutscene01 : MonoBehaviour
{
    public Camera ExteriorCam;
    public Camera MainCam;
    public Camera GrimmyCam;
    public Camera PatCam;
    public Transform FXprefab;
    public Transform FXspawnpoint;
    public AudioClip GrimmysLair;
    public AudioClip InsideSupermarket;
    public AudioClip OutsideSupermarekt;
    public GameObject objWithCrownMask;
    public GameObject loadingScreen;

    /// <summary>
    /// Unity runs this as a coroutine on start. The tween runs on its own for 2 seconds, so with
    /// the 4-second wait the camera holds still for 2 seconds before Event0.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        ExteriorCam.audio.clip = OutsideSupermarekt;
        ExteriorCam.audio.Play();
        Holoville.HOTween.HOTween.To(ExteriorCam.camera.transform, 2, "rotation", new Vector3(0, 336.9f, 0));
        yield return new WaitForSeconds(4);
        StartCoroutine(Event0());
    }

    public virtual System.Collections.IEnumerator Event0()
    {
        ExteriorCam.audio.clip = InsideSupermarket;
        ExteriorCam.audio.volume = 0.2f;
        // Playback starts 200 seconds into the clip.
        ExteriorCam.audio.time = 200;
        ExteriorCam.audio.Play();
        // Each cut switches off the camera that was showing and switches on the next one, so a
        // step inserted between two others must keep this hand-off.
        ExteriorCam.camera.enabled = false;
        MainCam.camera.enabled = true;
        // The 1.8-second move ends 0.2 seconds before the 2-second wait does.
        Holoville.HOTween.HOTween.To(MainCam.camera.transform, 1.8f, "position", new Vector3(1.635676f, -0.5184505f, -5.19f));
        yield return new WaitForSeconds(2);
        StartCoroutine(Event1());
    }

    public virtual System.Collections.IEnumerator Event1()
    {
        MainCam.camera.enabled = false;
        PatCam.camera.enabled = true;
        // GameObject.Find only returns active objects, so Dialog1 must be active here with its
        // label and typewriter disabled. If it is missing, this coroutine throws and no later step
        // ever starts.
        UILabel dialoglabel = GameObject.Find("Dialog1").GetComponent("UILabel") as UILabel;
        TypewriterEffect dialogtypewriter = GameObject.Find("Dialog1").GetComponent("TypewriterEffect") as TypewriterEffect;
        dialoglabel.enabled = true;
        dialogtypewriter.enabled = true;
        yield return new WaitForSeconds(5);
        // The dialog object is destroyed, not hidden, so this step cannot be run twice.
        Destroy(GameObject.Find("Dialog1"));
        StartCoroutine(Event2());
    }

    public virtual System.Collections.IEnumerator Event2()
    {
        GrimmyCam.camera.enabled = true;
        PatCam.camera.enabled = false;
        UILabel dialoglabel = GameObject.Find("Dialog2").GetComponent("UILabel") as UILabel;
        TypewriterEffect dialogtypewriter = GameObject.Find("Dialog2").GetComponent("TypewriterEffect") as TypewriterEffect;
        dialoglabel.enabled = true;
        dialogtypewriter.enabled = true;
        yield return new WaitForSeconds(3);
        Destroy(GameObject.Find("Dialog2"));
        StartCoroutine(Event3());
    }

    public virtual System.Collections.IEnumerator Event3()
    {
        GrimmyCam.camera.enabled = false;
        PatCam.camera.enabled = true;
        UILabel dialoglabel = GameObject.Find("Dialog3").GetComponent("UILabel") as UILabel;
        TypewriterEffect dialogtypewriter = GameObject.Find("Dialog3").GetComponent("TypewriterEffect") as TypewriterEffect;
        dialoglabel.enabled = true;
        dialogtypewriter.enabled = true;
        yield return new WaitForSeconds(4);
        Destroy(GameObject.Find("Dialog3"));
        StartCoroutine(Event4());
    }

    /// <summary>
    /// A silent reaction cut: it changes only the cameras.
    /// </summary>
    public virtual System.Collections.IEnumerator Event4()
    {
        GrimmyCam.camera.enabled = true;
        PatCam.camera.enabled = false;
        yield return new WaitForSeconds(2);
        StartCoroutine(Event5());
    }

    public virtual System.Collections.IEnumerator Event5()
    {
        GrimmyCam.camera.enabled = false;
        PatCam.camera.enabled = true;
        UILabel dialoglabel = GameObject.Find("Dialog4").GetComponent("UILabel") as UILabel;
        TypewriterEffect dialogtypewriter = GameObject.Find("Dialog4").GetComponent("TypewriterEffect") as TypewriterEffect;
        dialoglabel.enabled = true;
        dialogtypewriter.enabled = true;
        yield return new WaitForSeconds(4);
        Destroy(GameObject.Find("Dialog4"));
        StartCoroutine(Event6());
    }

    public virtual System.Collections.IEnumerator Event6()
    {
        GrimmyCam.camera.enabled = true;
        PatCam.camera.enabled = false;
        UILabel dialoglabel = GameObject.Find("Dialog5").GetComponent("UILabel") as UILabel;
        TypewriterEffect dialogtypewriter = GameObject.Find("Dialog5").GetComponent("TypewriterEffect") as TypewriterEffect;
        dialoglabel.enabled = true;
        dialogtypewriter.enabled = true;
        yield return new WaitForSeconds(5);
        Destroy(GameObject.Find("Dialog5"));
        StartCoroutine(Event7());
    }

    public virtual System.Collections.IEnumerator Event7()
    {
        // The same audio source that played the two earlier clips switches to this one, at twice
        // the volume Event0 set.
        ExteriorCam.audio.clip = GrimmysLair;
        ExteriorCam.audio.volume = 0.4f;
        ExteriorCam.audio.Play();
        GrimmyCam.camera.enabled = false;
        MainCam.camera.enabled = true;
        ExteriorCam.camera.enabled = false;
        GameObject Grimmy = GameObject.Find("Grimmy");
        // Grimmy is placed at GrimmySpawn's position and rotation at the same moment the effect
        // spawns.
        Grimmy.transform.position = GameObject.Find("GrimmySpawn").transform.position;
        Grimmy.transform.rotation = GameObject.Find("GrimmySpawn").transform.rotation;
        Instantiate(FXprefab, FXspawnpoint.transform.position, FXspawnpoint.transform.rotation);
        yield return new WaitForSeconds(0.8f);
        // The effect plays for 0.8 seconds before the camera starts moving. The 3-second wait
        // matches the tween's length, so Event8 starts as the move ends.
        Holoville.HOTween.HOTween.To(MainCam.camera.transform, 3, "position", new Vector3(1.635676f, -19.5f, -5.19f));
        yield return new WaitForSeconds(3);
        StartCoroutine(Event8());
    }

    public virtual System.Collections.IEnumerator Event8()
    {
        // Waits a further second before cutting to GrimmyCam.
        yield return new WaitForSeconds(1);
        GrimmyCam.camera.enabled = true;
        MainCam.camera.enabled = false;
        UILabel dialoglabel = GameObject.Find("Dialog6").GetComponent("UILabel") as UILabel;
        TypewriterEffect dialogtypewriter = GameObject.Find("Dialog6").GetComponent("TypewriterEffect") as TypewriterEffect;
        dialoglabel.enabled = true;
        dialogtypewriter.enabled = true;
        yield return new WaitForSeconds(5);
        Destroy(GameObject.Find("Dialog6"));
        // Dialog7 follows directly in the same step, with no camera cut in between.
        dialoglabel = GameObject.Find("Dialog7").GetComponent("UILabel") as UILabel;
        dialogtypewriter = GameObject.Find("Dialog7").GetComponent("TypewriterEffect") as TypewriterEffect;
        dialoglabel.enabled = true;
        dialogtypewriter.enabled = true;
        yield return new WaitForSeconds(5);
        Destroy(GameObject.Find("Dialog7"));
        objWithCrownMask.animation.Play("Crown_Masking");
        // The speed is set right after Play, so the mask animation runs at normal rate.
        objWithCrownMask.animation["Crown_Masking"].speed = 1f;
        StartCoroutine(DoAnimation());
    }

    public virtual System.Collections.IEnumerator DoAnimation()
    {
        // The two waits add up to 1.3 seconds of mask animation before the loading screen is
        // activated with its children.
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.8f);
        loadingScreen.SetActiveRecursively(true);
        yield return new WaitForSeconds(1.5f);
        // The mask object is hidden 1.5 seconds later, just before the level loads by name.
        objWithCrownMask.SetActiveRecursively(false);
        Application.LoadLevel("Level1");
    }

    public virtual void Event9()
    {
        Application.LoadLevel(0);
    }
}
