/*
 * A single row in the level leaderboard. Init sets the name, the score and a 0-based place, then
 * loads the avatar asynchronously. The place drives which medal shows or the numbered text, and it
 * picks a background sprite. SetPlaceAnimated cross-fades to the new place's background over the
 * given duration and changes the place at the halfway point. It lights the win particle on
 * reaching place 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PersonPanel : MonoBehaviour {

    public Text nameText, scoreText, placeText;
    public Image avatar, background, backgroundFade;

    public GameObject[] medals;
    public Sprite[] backgrounds;
    public GameObject winParticle;
    public void Init(string name, string id, string score, int place)
    {
        nameText.text = name;
        scoreText.text = score;
        SetPlace(place);

        background.sprite = GetBackground(place);

        FriendMediator.RetrieveProfilePicture(id, (result, pic) =>
        {
            // The picture can arrive after this row is destroyed or after a failed fetch, and
            // either case is ignored.
            if (this == null || avatar == null || !result.Succeeded)
                return;

            avatar.sprite = SpriteTools.SpriteFromTexture(pic);
        });
    }

    public void SetPlaceAnimated(int place, float duration)
    {
        StartCoroutine(PlaceAnimated(place, duration));
    }

    IEnumerator PlaceAnimated(int place, float duration)
    {
        var newBg = GetBackground(place);
        // A fade only runs when the new place uses a different background, for example when
        // entering or leaving a medal place.
        bool fadeBg = newBg != background.sprite;

        if (fadeBg)
        {
            backgroundFade.sprite = newBg;
            backgroundFade.enabled = true;
            // The overlay starts fully transparent and its alpha follows t up to 1, fading the new
            // background in over the old one.
            backgroundFade.color = new Color(1f, 1f, 1f, 0f);
        }

        float startTime = Time.time;
        float t = 0f;

        bool setPlace = false;

        while(t < 1f){
            t = Mathf.Min((Time.time - startTime)/duration, 1f);
        
            if(fadeBg){
                backgroundFade.color = new Color(1f, 1f, 1f, t);
            }

            // The place text and medal change once, at the midpoint of the animation.
            if(t > 0.5f && !setPlace)
            {
                setPlace = true;
                SetPlace(place);

                if (place == 0)
                {
                    winParticle.SetActive(true);
                }
            }

            yield return null;
        }

        if(fadeBg)
        {
            // The fade finishes by making the new sprite the base background and hiding the
            // overlay.
            background.sprite = newBg;
            backgroundFade.enabled = false;
        }
    }

    void SetPlace(int place)
    {
        // Medals map to 0-based places, so with 3 medals places 0 to 2 show one medal each and no
        // text.
        for(int i = 0; i < medals.Length; i++)
        {
            medals[i].SetActive(place == i);
        }

        if(place >= medals.Length)
        {
            // Places past the medals show as 1-based text: place 3 with 3 medals reads "4.".
            placeText.text = (place + 1) + ".";
        }

        placeText.enabled = place >= medals.Length;
    }

    Sprite GetBackground(int place)
    {
        // Places beyond the array reuse the last sprite: with 4 backgrounds, place 10 uses index
        // 3.
        return backgrounds[Mathf.Clamp(place, 0, backgrounds.Length - 1)];
    }
}
