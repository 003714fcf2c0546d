/*
 * Shows a fighter's training level on two sliders. The front slider holds the training value, and
 * the back slider appears only while a training loss is near. Initialize sets both sliders'
 * visibility and then calls BarsAnimation. BarsAnimation builds a DOTween sequence in the
 * loss-near case, or else tweens the front slider alone.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TrainingProgressSlider : MonoBehaviour
{
    public Slider trainFrontSlider;
    public Slider trainBackSlider;

    /// <summary>
    /// A sequence plays once and then takes no more tweens, so each loss-near animation builds a
    /// new one.
    /// </summary>
    private Sequence trainingBars;

    private void Awake()
    {
        trainingBars = DOTween.Sequence();
    }

    public void Initialize(CityFighter _fighter, bool animation = false, Ease animationEase = Ease.InExpo, GameObject particles = null, AudioClip sound = null)
    {
        // The front slider is hidden when training is 0 or below.
        trainFrontSlider.gameObject.SetActive(_fighter.Data.training > 0);

        bool traininglossNear = _fighter.IsTrainingLossNear();

        trainBackSlider.gameObject.SetActive(traininglossNear);

        BarsAnimation(_fighter, traininglossNear, animation, animationEase, particles, sound);
    }
    
    public void BarsAnimation(CityFighter _fighter, bool traininglossNear, bool animation, Ease animationEase, GameObject particles = null, AudioClip sound = null)
    {
        if (traininglossNear)
        {
            // In this branch the duration is always 0.5 s, whatever the animation flag says.
            trainingBars = DOTween.Sequence();
            if (trainingBars != null)
            {
                    // The back slider moves to the training value and the front slider to one
                    // less. For example, with training 5 the back shows 5 and the front 4. The
                    // sound and particles run from the callback placed after the back tween.
                    trainingBars.Append(trainBackSlider.DOValue(_fighter.Data.training, 0.5f).SetEase(animationEase)).AppendCallback(() =>
                    {
                        if (sound != null)
                        {
                            SoundManager.Instance.Play2DSound(sound, SoundManager.SoundMangerAudiomixers.UI);
                        }

                        if (particles != null)
                        {
                            ParticleSystemManager.Instance.Emit(particles, trainFrontSlider.transform.position);
                        }
                    }
                ).Join(trainFrontSlider.DOValue(_fighter.Data.training - 1, 0.5f).SetEase(animationEase));
            }
        }
        else
        {
            // When animation is false, the duration is 0. Sound and particles here start at once,
            // not when the tween ends.
            trainFrontSlider.DOValue(_fighter.Data.training, animation ? 0.5f : 0).SetEase(animationEase);

            if (particles != null)
            {
                ParticleSystemManager.Instance.Emit(particles, trainFrontSlider.transform.position);
            }

            if (sound != null)
            {
                SoundManager.Instance.Play2DSound(sound, SoundManager.SoundMangerAudiomixers.UI);
            }
        }
    }
}
