/*
 * Links two UI sliders to exposed AudioMixer parameters. Awake restores each slider from
 * SaveManager, and each setter converts the linear value to decibels, stores it on FloorManager
 * and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SetVolume : MonoBehaviour
{
    public AudioMixer mixer;
    public Slider sliderMusic;
    public Slider sliderVFX;

    private void Awake()
    {
        sliderMusic.value = SaveManager.Instance.LoadSliderMusic(sliderMusic.value);
        sliderVFX.value = SaveManager.Instance.LoadSliderVFX(sliderVFX.value);
    }

    public void SetLevelMusic(float sliderValue)
    {
        //we set the value float in MusicVolume name
        mixer.SetFloat("MusicVolume", Mathf.Log10(sliderValue)*20);
        FloorManager.instance.sliderMusicCurrentValue = sliderValue;
        FloorManager.instance.DefaultSave();
    }

    public void SetLevelSFX(float sliderValue)
    {
        // Log10(v) * 20 maps the linear slider to decibels: 1 gives 0 dB, 0.5 about -6 dB and 0.1
        // gives -20 dB.
        mixer.SetFloat("SFXVolume", Mathf.Log10(sliderValue) * 20);
        // Unlike SetLevelMusic, this also writes the value back to sliderVFX.
        sliderVFX.value = FloorManager.instance.sliderVFXCurrentValue = sliderValue;
        FloorManager.instance.DefaultSave();
    }
}
