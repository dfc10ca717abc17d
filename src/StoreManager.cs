/*
 * Runs the gun store screen. Awake sets prices and rebuilds the unlocked flags from saved
 * PlayerPrefs, Start shows the first gun, and BtnNext steps through the models with wraparound.
 * The shown gun is tracked twice, in gunindex and in the static DataSaving.gunIndex, and each step
 * writes both. BuyGun, selectGun and the purchase path read only the static one. Buying spends the
 * saved GrandScore, saves the gun as bought and selected, and opens an animated result panel that
 * ClosePanel animates shut.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreManager : MonoBehaviour
{
    public GameObject[] gunsModels;
    public Image PropImage;

    public Image lockUnlockImage;
    public GameObject selectbtn;
    public GameObject BuyBtn;
    public GameObject purchasePanel;

    public Sprite[] GunPropImages;

    /// <summary>
    /// One flag per model, true when that gun may be selected.
    /// </summary>
    public bool[] isLockUnlock;

    public AudioClip ClickFX;
    public AudioClip PurchasedFx;
    public AudioClip noAmmountFX;
    public int[] gunPrices;
    public Text GunPricetext;
    public Text GrandScore;
    /// <summary>
    /// Index of the gun on display, kept equal to DataSaving.gunIndex.
    /// </summary>
    int gunindex;
    private void Awake()
    {
        // Both arrays are recreated here with one slot per model, which replaces any inspector
        // values; any prices after index 2 stay 0.
        gunPrices = new int[gunsModels.Length];
        isLockUnlock = new bool[gunsModels.Length];

        // Only three prices are set, so at least three models must be assigned or these writes
        // throw.
        gunPrices[0] = 1000;
        gunPrices[1] = 2000;
        gunPrices[2] = 3500;


        // Every gun saved as bought counts as unlocked, and so does the saved "Gun", which only an
        // unlocked gun can be. With no saved key GetInt returns 0, so gun 0 is always unlocked.
        PlayerPrefs.SetInt("GunBought" + PlayerPrefs.GetInt("Gun"), 1);
        // A gun counts as unlocked only when its saved key is exactly 1.
        for (int i = 0; i < gunsModels.Length; i++)
        {
            isLockUnlock[i] = PlayerPrefs.GetInt("GunBought" + i) == 1;
        }

        // The panel starts hidden; PurchaseValid shows it with the outcome.
        if (purchasePanel != null)
        {
            purchasePanel.SetActive(false);
        }
    }
    void Start()
    {
        // The store always opens on gun 0, whatever gun is saved as selected, and marks it
        // unlocked for this session.
        gunindex = 0;
        DataSaving.gunIndex = gunindex;
        isLockUnlock[DataSaving.gunIndex] = true;

        print("Data Saving Val : " + DataSaving.gunIndex);
        print("Gun Index : " + gunindex);

        // Shows only the current model with its picture and price. The buy button starts hidden,
        // and the select button is left as placed in the scene.
        for (int i = 0; i < gunsModels.Length; i++)
        {
            if (i == DataSaving.gunIndex)
            {
                gunsModels[i].SetActive(true);
                PropImage.sprite = GunPropImages[i];
                GunPricetext.text = gunPrices[i].ToString();
                if (!isLockUnlock[DataSaving.gunIndex])
                {
                    lockUnlockImage.enabled = true;
                }
                else
                {
                    lockUnlockImage.enabled = false;
                }

                BuyBtn.SetActive(false);
            }
            else
            {
                gunsModels[i].SetActive(false);
            }
        }

        // GetInt yields 0 when no score has been saved.
        GrandScore.text = PlayerPrefs.GetInt("GrandScore").ToString();

    }

    public void BtnNext()
    {
        gunindex++;
        GetComponent<AudioSource>().PlayOneShot(ClickFX);
        DataSaving.gunIndex = gunindex;
        // Advance, then wrap: with three models, index 2 becomes 3, which fails the bound and
        // resets to 0.
        if (gunindex >= gunsModels.Length)
        {
            gunindex = 0;
            DataSaving.gunIndex = gunindex;
        }

        for (int i = 0; i < gunsModels.Length; i++)
        {
            if (i == DataSaving.gunIndex)
            {
                gunsModels[i].SetActive(true);
                PropImage.sprite = GunPropImages[i];
                GunPricetext.text = gunPrices[i].ToString();

                // A locked gun shows the padlock and the buy button; an unlocked gun shows the
                // select button instead, so only one of the two buttons is active.
                if (!isLockUnlock[DataSaving.gunIndex])
                {
                    lockUnlockImage.enabled = true;
                    selectbtn.SetActive(false);
                    BuyBtn.SetActive(true);
                }
                else
                {
                    lockUnlockImage.enabled = false;
                    selectbtn.SetActive(true);
                    BuyBtn.SetActive(false);
                }
            }
            else
            {
                gunsModels[i].SetActive(false);
            }
        }


        print("Data Saving Val : " + DataSaving.gunIndex);
        print("Gun Index : " + gunindex);

    }

    public void backToMenu()
    {
        GetComponent<AudioSource>().PlayOneShot(ClickFX);
        // The flag is read by the loading screen, scene 2, which clears it and opens the menu.
        LoadingScreenScript.isBackToMenu = true;
        SceneManager.LoadScene(2);
    }

    public void BuyGun()
    {
        // Only indices 0 to 2 have prices; any other index does nothing.
        if (DataSaving.gunIndex == 1 || DataSaving.gunIndex == 2 || DataSaving.gunIndex == 0)
        {
            PurchaseValid(DataSaving.gunIndex);
        }
    }

    public void selectGun()
    {
        // The hunt shows this gun; each bought gun stays unlocked by its own key.
        PlayerPrefs.SetInt("Gun", DataSaving.gunIndex);
        print(PlayerPrefs.GetInt("Gun"));
        GetComponent<AudioSource>().PlayOneShot(ClickFX);
    }

    void PurchaseValid(int gunIndexLocal)
    {
        // An equal score is enough. With a score of 2500, gun 1 at 2000 passes and leaves 500
        // saved, while a score of 1999 goes to the failure branch.
        if (PlayerPrefs.GetInt("GrandScore") >= gunPrices[gunIndexLocal])
        {
            PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") - gunPrices[gunIndexLocal]);
            GrandScore.text = PlayerPrefs.GetInt("GrandScore").ToString();
            // Saving the bought index selects it, and its own key keeps it unlocked after a reload.
            PlayerPrefs.SetInt("Gun", gunIndexLocal);
            PlayerPrefs.SetInt("GunBought" + gunIndexLocal, 1);
            // SetActive shows the panel and the Open bool drives its animator. ClosePanel only
            // clears the bool, so the panel object stays active.
            purchasePanel.SetActive(true);
            purchasePanel.GetComponent<Animator>().SetBool("Open", true);
            GetComponent<AudioSource>().PlayOneShot(PurchasedFx);
            // DataSaving.gunIndex equals gunIndexLocal here, because BuyGun passes it in.
            isLockUnlock[DataSaving.gunIndex] = true;
            lockUnlockImage.enabled = false;
            BuyBtn.SetActive(false);
            selectbtn.SetActive(true);
            purchasePanel.GetComponentInChildren<Text>().text = "Purchase Successfully !";
            print("You Purchased Gun successfully !");
        }
        else
        {
            // Nothing is spent or saved here; only the sound and the panel text differ from a
            // purchase.
            print("Insufficient Ammount !");
            GetComponent<AudioSource>().PlayOneShot(noAmmountFX);
            purchasePanel.SetActive(true);
            purchasePanel.GetComponent<Animator>().SetBool("Open", true);
            purchasePanel.GetComponentInChildren<Text>().text = "Insufficient Ammount !";

        }
    }

    public void ClosePanel()
    {
        purchasePanel.GetComponent<Animator>().SetBool("Open", false);
    }
}
