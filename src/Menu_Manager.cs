/*
 * Drives the shop and level-select menu. It loads unlock flags, upgrade counts, currency and
 * energy from PlayerPrefs into the shared playerData and levelData objects, and UI buttons then
 * browse, buy and upgrade. Browsing uses the wrapping indexes weaponNumber and levelNumber. Each
 * step toggles the matching model or image, the lock UI and the price label. Purchases take two
 * steps: a first button fills a confirm label and opens a window if currency covers the price,
 * then an accept button deducts the price and writes PlayerPrefs. Energy is a fill fraction that
 * costs 0.2 per sub-level start and is refilled by an elapsed-time check at Start and by a
 * 10-second repeating timer.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using System;

/// <summary>
/// Unity calls Awake before Start, so Instance is already set by the time Init loads saved state
/// and the energy timer begins.
/// </summary>
public class Menu_Manager : MonoBehaviour
{
    /// <summary>
    /// Holds whichever Menu_Manager ran Awake last; a second copy in the scene would replace it. It
    /// is read through the Instance property.
    /// </summary>
    private static Menu_Manager instance;
    /// <summary>
    /// Shared weapon and player data, filled by GetPlayerData. Its weapon arrays (names, prices,
    /// unlock flags, ammo, fire rate, range, damage, upgrade prices) are all indexed by
    /// weaponNumber and need at least as many entries as weaponUnlocked.
    /// </summary>
    public PlayerData playerData;
    /// <summary>
    /// Level data indexed by levelNumber (names, unlock flags, prices, subLevelData). GetPlayerData
    /// indexes subLevelData once per level name, so it needs one entry per level.
    /// </summary>
    public LevelData levelData;

    //arrays
    //-------------------------------------------------------------------------------
    [SerializeField]
    private GameObject[] weaponsModels, levelImages, subLevelButtonsParent, subLevelUnlockButtons, subLevelLocks;
    //--------------------------------------------------------------------------------
    //ints 
    //--------------------------------------------------------------------------------
    private int cash, weaponNumber, currency, levelNumber, subLevelParentNumber;
    //--------------------------------------- UI ----------------------------------------------------
    //--------------------------------------------------------------------------------
    #region UI
    //Image
    [Header("Image")]
    public Image m_PlayerEnergy;
    //--------------------------------------------------------------------------------
    //Sliders
    [Header("Slider")]
    public Slider m_RangeSlider;
    /// <summary>
    /// Weapon sliders show the current weapon's saved upgrade counts; UpdateWeapon refreshes them
    /// whenever weaponNumber or a stat changes.
    /// </summary>
    public Slider m_AmmoSlider, m_FireRateSlider, m_DamageSlider;
    /// <summary>
    /// Player sliders show the four player upgrade counts and are refreshed by UpdatePlayer.
    /// </summary>
    public Slider m_HealthSlider, m_HungerSlider, m_ThirstSlider, m_RestoreSlider;
    //--------------------------------------------------------------------------------
    //GameObjects
    [Header("GameObject")]
    public GameObject m_NoAdVideo;
    /// <summary>
    /// m_NotEnoughCash opens from every purchase button when currency falls short, m_NoEnergyPanel
    /// from a refused sub-level start, and m_LoadingPanel from a successful start or from
    /// Button_FreeEnergy.
    /// </summary>
    public GameObject m_NotEnoughCash, m_NoEnergyPanel, m_LoadingPanel;
    /// <summary>
    /// Each upgrade button is hidden once its stat reaches 9. m_UpgradeReload follows the ammo
    /// count.
    /// </summary>
    public GameObject m_UpgradeRange, m_UpgradeReload, m_UpgradeFireRate, m_UpgradeDamage;
    public GameObject m_UpgradeHealth, m_UpgradeThrist, m_UpgradeHunger, m_UpgradeRestore;
    /// <summary>
    /// Toggled as a set: a locked item shows its lock UI, buy button and price, and an unlocked
    /// item shows its options and a "Select" label.
    /// </summary>
    public GameObject m_BuyWeaponButton, m_UnlockedWeaponOptions, m_UnlockWeaponConfirmWindow, m_UnlockLevelConfirmWindow, m_BuyLevelButton, m_WeaponLockUI, m_LevelLockUI;
    public GameObject m_WeaponBuyConfirmWindow, m_WeaponUpgradesConfirmWindow, m_WeaponUpgradesWindow, m_PlayerUpgradesConfirmWindow;
    public GameObject m_UnlockedLevelOptions;
    //-------------------------------------------------------------------------------
    //Text
    [Header("Text")]
    public Text m_PlayerCurrencyText;
    /// <summary>
    /// These labels also record which upgrade is pending; the accept handlers compare their exact
    /// text to pick the stat to raise.
    /// </summary>
    public Text m_WeaponUpgradeConfirmText, m_PlayerUpgradeConfirmText;
    public Text m_LevelNameText, m_SelectLevelText, m_BuyWeaponText, m_BuyLevelText, m_WeaponNameText, m_SelectWeaponText, m_SubLevelPageText;
    //-------------------------------------------------------------------------------

    #endregion

    private void Start()
    {
        // Init runs first because it replaces playerEnergy and playerCurrency with saved values,
        // which the bar and text then show.
        Init();
        m_PlayerEnergy.fillAmount = playerData.playerEnergy;
        m_PlayerCurrencyText.text = string.Format("{0}", playerData.playerCurrency);

        // Credits energy for time spent away and restamps PlayDate before the repeating timer
        // starts stamping it too.
        MinutesCheck();
        // Calls MinutesCheckTimer by name with no initial delay and then every 10 seconds.
        // Renaming that method breaks the call at runtime, not at compile time.
        InvokeRepeating("MinutesCheckTimer", 0, 10f);
    }
    void Init()
    {
        // Must come first: GetWeapon, CheckLevelLocks and CheckSubLevelLocks index arrays with
        // weaponNumber and levelNumber, which only this call reads from PlayerPrefs.
        GetPlayerData();
        GetWeapon();
        CheckLevelLocks();
        CheckSubLevelLocks();
        playerData.selectedWeaponNumber = weaponNumber;
        UpdateWeapon();
        UpdatePlayer();
    }


    void Awake()
    {
        instance = this;
    }
    #region Weapon

    /// <summary>
    /// Shows the saved weapon and activates its model without hiding any other model, so it relies
    /// on the other models starting inactive. Unlike NextWeapon, it does not rewrite "Weapon
    /// Number".
    /// </summary>
    private void GetWeapon()
    {
        m_WeaponNameText.text = playerData.weaponNames[weaponNumber];
        weaponsModels[weaponNumber].SetActive(true);
        if (playerData.weaponUnlocked[weaponNumber])
        {
            m_BuyWeaponButton.SetActive(false);
            m_SelectWeaponText.text = "Select Weapon";
            m_WeaponLockUI.SetActive(false);
            m_WeaponUpgradesWindow.SetActive(true);
            m_UnlockedWeaponOptions.SetActive(true);
        }
        else
        {

            m_WeaponLockUI.SetActive(true);
            m_WeaponUpgradesWindow.SetActive(false);
            m_UnlockedWeaponOptions.SetActive(false);
            m_SelectWeaponText.text = "$" + playerData.weaponPrice[weaponNumber].ToString("N0");
            m_BuyWeaponButton.SetActive(true);
        }
        playerData.selectedWeaponNumber = weaponNumber;
        UpdateWeapon();
    }
    /// <summary>
    /// Loads all saved progress. A missing key reads as 0, so unlock flags only go from false to
    /// true here and a stored 0 never relocks anything set in the data assets.
    /// </summary>
    public void GetPlayerData()
    {
        // Starts at 1, so level 0's unlock flag comes only from levelData and never from
        // PlayerPrefs. The key is the level's name itself.
        for (int i = 1; i < levelData.levelNames.Length; i++)
        {
            if (PlayerPrefs.GetInt(levelData.levelNames[i]) == 1)
            {
                levelData.levelUnlocked[i] = true;
            }
        }


        // A sub-level key joins the level name and the sub-level index: a level named "X" with
        // sub-level 3 reads key "X3". Sub-level 0 is skipped like level 0.
        for (int level = 0; level < levelData.levelNames.Length; level++)
        for (int i = 1; i < levelData.subLevelData[level].subLevelUnlocked.Length; i++)
        {
            Debug.Log(levelData.levelNames[level] + i.ToString() + PlayerPrefs.GetInt(levelData.levelNames[level] + i.ToString()));
            if (PlayerPrefs.GetInt(levelData.levelNames[level] + i.ToString(), 0) == 1)
            {
                levelData.subLevelData[level].subLevelUnlocked[i] = true;
            }

        }


        // The key is the weapon's name, and weapon 0 keeps its flag from playerData.
        for (int i = 1; i < playerData.weaponUnlocked.Length; i++)
        {
            Debug.Log("       " + PlayerPrefs.GetInt(playerData.weaponNames[i]));
            if (PlayerPrefs.GetInt(playerData.weaponNames[i], 0) == 1)
            {
                playerData.weaponUnlocked[i] = true;
            }
        }


        // Every weapon's stats are loaded here.
        weaponNumber = PlayerPrefs.GetInt("Weapon Number", 0);
        for (int i = 0; i < playerData.weaponUnlocked.Length; i++)
        {
        playerData.weaponAmmo[i] = PlayerPrefs.GetInt("weaponAmmo" + i.ToString(), 0);
        playerData.weaponFireRate[i] = PlayerPrefs.GetInt("weaponFireRate" + i.ToString(), 0);
        playerData.weaponRange[i] = PlayerPrefs.GetInt("weaponRange" + i.ToString(), 0);
        // Damage is saved under the "weaponReloadingTime" key. Button_AcceptUpgrade writes the
        // same key, so a rename has to change both places.
        playerData.weaponDamage[i] = PlayerPrefs.GetInt("weaponReloadingTime" + i.ToString(), 0);
        }

        playerData.playerHealth = PlayerPrefs.GetInt("PlayerHealthUpgrade", 0);
        playerData.playerHunger = PlayerPrefs.GetInt("PlayerHungerUpgrade", 0);
        playerData.playerThrist = PlayerPrefs.GetInt("PlayerThristUpgrade", 0);
        playerData.playerRestore = PlayerPrefs.GetInt("PlayerRestoreUpgrade", 0);
        // The default is the current in-memory energy, so a first run keeps the asset's starting
        // value.
        playerData.playerEnergy = PlayerPrefs.GetFloat("PlayerEnergy", playerData.playerEnergy);


        // Read as is; CheckLevelLocks later resets a value outside the level range to 0.
        levelNumber = PlayerPrefs.GetInt("Level Number", 0);
        levelData.levelNumber = levelNumber;



        // Level 0 plays Hunt, level 1 Survive, and every later level Campign. The same chain
        // appears in NextLevel and PreviousLevel, so all three have to change together.
        if (levelNumber == 0)
        {
            levelData.gameType.gameType = GameType.Type.Hunt;
        }
        else if (levelNumber == 1)
        {
            levelData.gameType.gameType = GameType.Type.Survive;
        }
        else
        {
            levelData.gameType.gameType = GameType.Type.Campign;
        }

        // A new player starts with 100. Writing it back creates the key, so later reads and writes
        // agree.
        playerData.playerCurrency = PlayerPrefs.GetInt("Currency", 100);
        // currency is the working copy used by every price check. Each purchase copies it back to
        // playerData and PlayerPrefs.
        currency = playerData.playerCurrency;
        PlayerPrefs.SetInt("Currency", currency);
    }

    #endregion Weapon

    #region Level
    /// <summary>
    /// subLevelLocks and subLevelUnlockButtons need at least as many entries as the current level
    /// has sub-levels. Each sub-level shows exactly one of its lock icon or play button. The same
    /// loop is repeated in SubLevelMenu, NextSubLevel and PreviousSubLevel.
    /// </summary>
    private void CheckSubLevelLocks()
    {
        for (int i = 0; i < levelData.subLevelData[levelNumber].subLevelUnlocked.Length; i++)
        {
            if (levelData.subLevelData[levelNumber].subLevelUnlocked[i])
            {
                subLevelLocks[i].SetActive(false);
                subLevelUnlockButtons[i].SetActive(true);
            }
            else
            {
                subLevelLocks[i].SetActive(true);
                subLevelUnlockButtons[i].SetActive(false);
            }
        }
    }
    private void CheckLevelLocks()
    {
        m_UnlockLevelConfirmWindow.SetActive(false);
        // The current image is hidden before the range check. The clamp then sends a bad saved
        // index to level 0 and shows that image.
        levelImages[levelNumber].SetActive(false);
        if (levelNumber > levelData.levelUnlocked.Length - 1 || levelNumber < 0)
        {
            levelNumber = 0;
        }
        levelImages[levelNumber].SetActive(true);

        m_LevelNameText.text = levelData.levelNames[levelNumber];

        if (levelData.levelUnlocked[levelNumber])
        {
            m_BuyLevelButton.SetActive(false);
            // Here and in the other level browsers, "Level Number" is saved only when the shown
            // level is unlocked, so the next launch opens on an unlocked level.
            PlayerPrefs.SetInt("Level Number", levelNumber);
            m_SelectLevelText.text = "Select Level";
            m_LevelLockUI.SetActive(false);
            m_UnlockedLevelOptions.SetActive(true);

        }
        else
        {
            m_LevelLockUI.SetActive(true);
            m_UnlockedLevelOptions.SetActive(false);
            m_SelectLevelText.text = "$" + levelData.levelPrice[levelNumber].ToString("N0");
            m_BuyLevelButton.SetActive(true);
        }
        CheckSubLevelLocks();
        levelData.levelNumber = levelNumber;

    }
    /// <summary>
    /// The page label counts pages by subLevelData.Length and shows a 1-based page: index 0 of 3
    /// entries reads "1/3". Lock states always come from the current level.
    /// </summary>
    public void SubLevelMenu()
    {
        m_SubLevelPageText.text = string.Format("{0}/{1}", subLevelParentNumber + 1, levelData.subLevelData.Length);
        for (int i = 0; i < levelData.subLevelData[levelNumber].subLevelUnlocked.Length; i++)
        {
            if (levelData.subLevelData[levelNumber].subLevelUnlocked[i])
            {
                subLevelLocks[i].SetActive(false);
                subLevelUnlockButtons[i].SetActive(true);
            }
            else
            {
                subLevelLocks[i].SetActive(true);
                subLevelUnlockButtons[i].SetActive(false);
            }
        }
    }
    public void NextSubLevel()
    {
        subLevelButtonsParent[subLevelParentNumber].SetActive(false);
        // Wraps forward: with 3 pages, index 2 goes to 0 and the label reads "1/3".
        if (subLevelParentNumber < levelData.subLevelData.Length - 1)
        {
            subLevelParentNumber++;
            subLevelButtonsParent[subLevelParentNumber].SetActive(true);
        }
        else
        {
            subLevelParentNumber = 0;
            subLevelButtonsParent[subLevelParentNumber].SetActive(true);
        }

        m_SubLevelPageText.text = string.Format("{0}/{1}", subLevelParentNumber + 1, levelData.subLevelData.Length);
        for (int i = 0; i < levelData.subLevelData[levelNumber].subLevelUnlocked.Length; i++)
        {
            if (levelData.subLevelData[levelNumber].subLevelUnlocked[i])
            {
                subLevelLocks[i].SetActive(false);
                subLevelUnlockButtons[i].SetActive(true);
            }
            else
            {
                subLevelLocks[i].SetActive(true);
                subLevelUnlockButtons[i].SetActive(false);
            }
        }
    }
    public void PreviousSubLevel()
    {

        subLevelButtonsParent[subLevelParentNumber].SetActive(false);
        if (subLevelParentNumber > 0)
        {
            subLevelParentNumber--;
            subLevelButtonsParent[subLevelParentNumber].SetActive(true);
        }
        else
        {
            // Wraps backward: from page 0 it jumps to the last page, e.g. index 2 of 3, shown as
            // "3/3".
            subLevelParentNumber = levelData.subLevelData.Length - 1;
            subLevelButtonsParent[subLevelParentNumber].SetActive(true);
        }

        m_SubLevelPageText.text = string.Format("{0}/{1}", subLevelParentNumber + 1, levelData.subLevelData.Length);
        for (int i = 0; i < levelData.subLevelData[levelNumber].subLevelUnlocked.Length; i++)
        {
            if (levelData.subLevelData[levelNumber].subLevelUnlocked[i])
            {
                subLevelLocks[i].SetActive(false);
                subLevelUnlockButtons[i].SetActive(true);
            }
            else
            {
                subLevelLocks[i].SetActive(true);
                subLevelUnlockButtons[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Refreshes the lock UI and price for the current level without moving the index, changing the
    /// image or setting the game type.
    /// </summary>
    public void LevelMenu()
    {
        m_UnlockLevelConfirmWindow.SetActive(false);

        if (levelData.levelUnlocked[levelNumber])
        {
            m_BuyLevelButton.SetActive(false);
            PlayerPrefs.SetInt("Level Number", levelNumber);
            m_SelectLevelText.text = "Select Level";
            m_LevelLockUI.SetActive(false);
            m_UnlockedLevelOptions.SetActive(true);

        }
        else
        {
            m_LevelLockUI.SetActive(true);
            m_UnlockedLevelOptions.SetActive(false);
            m_SelectLevelText.text = "$" + levelData.levelPrice[levelNumber].ToString("N0");
            m_BuyLevelButton.SetActive(true);
        }
        levelData.levelNumber = levelNumber;



    }

    public void NextLevel()
    {
        m_UnlockLevelConfirmWindow.SetActive(false);
        levelImages[levelNumber].SetActive(false);
        // The cycle length comes from levelUnlocked, so levelImages, levelNames and levelPrice
        // need at least that many entries.
        if (levelNumber < levelData.levelUnlocked.Length - 1)
        {
            levelNumber++;
            levelImages[levelNumber].SetActive(true);
        }
        else
        {
            levelNumber = 0;
            levelImages[levelNumber].SetActive(true);
        }

        m_LevelNameText.text = levelData.levelNames[levelNumber];

        if (levelData.levelUnlocked[levelNumber])
        {
            m_BuyLevelButton.SetActive(false);
            PlayerPrefs.SetInt("Level Number", levelNumber);
            m_SelectLevelText.text = "Select Level";
            m_LevelLockUI.SetActive(false);
            m_UnlockedLevelOptions.SetActive(true);

        }
        else
        {
            m_LevelLockUI.SetActive(true);
            m_UnlockedLevelOptions.SetActive(false);
            m_SelectLevelText.text = "$" + levelData.levelPrice[levelNumber].ToString("N0");
            m_BuyLevelButton.SetActive(true);
        }
        levelData.levelNumber = levelNumber;



        if (levelNumber == 0)
        {
            levelData.gameType.gameType = GameType.Type.Hunt;
        }
        else if (levelNumber == 1)
        {
            levelData.gameType.gameType = GameType.Type.Survive;
        }
        else
        {
            levelData.gameType.gameType = GameType.Type.Campign;
        }




    }

    public void PreviousLevel()
    {
        m_UnlockLevelConfirmWindow.SetActive(false);
        levelImages[levelNumber].SetActive(false);
        if (levelNumber > 0)
        {
            levelNumber--;
            levelImages[levelNumber].SetActive(true);
        }
        else
        {
            levelNumber = levelData.levelUnlocked.Length - 1;
            levelImages[levelNumber].SetActive(true);
        }

        m_LevelNameText.text = levelData.levelNames[levelNumber];

        if (levelData.levelUnlocked[levelNumber])
        {
            m_BuyLevelButton.SetActive(false);
            PlayerPrefs.SetInt("Level Number", levelNumber);
            m_SelectLevelText.text = "Select Level";
            m_LevelLockUI.SetActive(false);
            m_UnlockedLevelOptions.SetActive(true);
        }
        else
        {
            m_LevelLockUI.SetActive(true);
            m_UnlockedLevelOptions.SetActive(false);
            m_SelectLevelText.text = "$" + levelData.levelPrice[levelNumber].ToString("N0");
            m_BuyLevelButton.SetActive(true);
        }
        levelData.levelNumber = levelNumber;


        if (levelNumber == 0)
        {
            levelData.gameType.gameType = GameType.Type.Hunt;
        }
        else if (levelNumber == 1)
        {
            levelData.gameType.gameType = GameType.Type.Survive;
        }
        else
        {
            levelData.gameType.gameType = GameType.Type.Campign;
        }


    }

    public void NextWeapon()
    {
        m_UnlockWeaponConfirmWindow.SetActive(false);
        weaponsModels[weaponNumber].SetActive(false);
        // The cycle length comes from weaponUnlocked, so weaponsModels and the weapon name and
        // price arrays need at least as many entries.
        if (weaponNumber < playerData.weaponUnlocked.Length - 1)
        {
            weaponNumber++;
            weaponsModels[weaponNumber].SetActive(true);
        }
        else
        {
            weaponNumber = 0;
            weaponsModels[weaponNumber].SetActive(true);
        }

        m_WeaponNameText.text = playerData.weaponNames[weaponNumber];

        if (playerData.weaponUnlocked[weaponNumber])
        {
            m_BuyWeaponButton.SetActive(false);
            // Only an unlocked weapon is saved as the choice for the next launch, but
            // selectedWeaponNumber follows every browse step.
            PlayerPrefs.SetInt("Weapon Number", weaponNumber);
            m_SelectWeaponText.text = "Select Weapon";
            m_WeaponLockUI.SetActive(false);
            m_WeaponUpgradesWindow.SetActive(true);
            m_UnlockedWeaponOptions.SetActive(true);

        }
        else
        {
            m_WeaponLockUI.SetActive(true);
            m_WeaponUpgradesWindow.SetActive(false);
            m_UnlockedWeaponOptions.SetActive(false);
            m_SelectWeaponText.text = "$" + playerData.weaponPrice[weaponNumber].ToString("N0");
            m_BuyWeaponButton.SetActive(true);
        }
        playerData.selectedWeaponNumber = weaponNumber;
        UpdateWeapon();
    }

    public void PreviousWeapon()
    {

        m_UnlockWeaponConfirmWindow.SetActive(false);
        weaponsModels[weaponNumber].SetActive(false);
        if (weaponNumber > 0)
        {
            weaponNumber--;
            weaponsModels[weaponNumber].SetActive(true);
        }
        else
        {
            weaponNumber = playerData.weaponUnlocked.Length - 1;
            weaponsModels[weaponNumber].SetActive(true);
        }



        m_WeaponNameText.text = playerData.weaponNames[weaponNumber];

        if (playerData.weaponUnlocked[weaponNumber])
        {
            m_BuyWeaponButton.SetActive(false);
            PlayerPrefs.SetInt("Weapon Number", weaponNumber);
            m_SelectWeaponText.text = "Select Weapon";
            m_WeaponLockUI.SetActive(false);
            m_WeaponUpgradesWindow.SetActive(true);
            m_UnlockedWeaponOptions.SetActive(true);
        }
        else
        {
            m_WeaponLockUI.SetActive(true);
            m_WeaponUpgradesWindow.SetActive(false);
            m_UnlockedWeaponOptions.SetActive(false);
            m_SelectWeaponText.text = "$" + playerData.weaponPrice[weaponNumber].ToString("N0");
            m_BuyWeaponButton.SetActive(true);
        }

        playerData.selectedWeaponNumber = weaponNumber;
        UpdateWeapon();


    }

    /// <summary>
    /// Copies the current weapon's four counts into the sliders and hides each upgrade button at 9
    /// or more. Example: damage 8 keeps its button; one accepted upgrade makes it 9 and hides it.
    /// </summary>
    public void UpdateWeapon()
    {

        m_RangeSlider.value = playerData.weaponRange[weaponNumber];
        m_AmmoSlider.value = playerData.weaponAmmo[weaponNumber];
        m_FireRateSlider.value = playerData.weaponFireRate[weaponNumber];
        m_DamageSlider.value = playerData.weaponDamage[weaponNumber];
        if (playerData.weaponDamage[weaponNumber] >= 9)
        {
            m_UpgradeDamage.SetActive(false);
        }
        else
        {
            m_UpgradeDamage.SetActive(true);
        }
        if (playerData.weaponRange[weaponNumber] >= 9)
        {
            m_UpgradeRange.SetActive(false);
        }
        else
        {
            m_UpgradeRange.SetActive(true);
        }
        if (playerData.weaponAmmo[weaponNumber] >= 9)
        {
            m_UpgradeReload.SetActive(false);
        }
        else
        {
            m_UpgradeReload.SetActive(true);
        }
        if (playerData.weaponFireRate[weaponNumber] >= 9)
        {
            m_UpgradeFireRate.SetActive(false);
        }
        else
        {
            m_UpgradeFireRate.SetActive(true);
        }
    }

    public void UnlockLevel()
    {
        // The label is built before the check so that the confirm window and a later purchase see
        // the same level and price.
        m_BuyLevelText.text = "Unlock " + levelData.levelNames[levelNumber] + "\nfor\n$" + levelData.levelPrice[levelNumber].ToString("N0");
        if (currency >= levelData.levelPrice[levelNumber])
        {
            m_UnlockLevelConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }
    }
    public void ConfirmUnlockLevel()
    {
        m_UnlockLevelConfirmWindow.SetActive(false);
        // Writes a numbered key as well as the name key below; GetPlayerData reads back only the
        // name key.
        PlayerPrefs.SetInt("Level Unlocked" + levelNumber.ToString(), 1);
        levelData.levelUnlocked[levelNumber] = true;

        // Example: currency 1000 and price 750 leave 250, which is mirrored to PlayerPrefs,
        // playerData and the label.
        currency = currency - levelData.levelPrice[levelNumber];
        PlayerPrefs.SetInt("Currency", currency);
        playerData.playerCurrency = currency;
        m_PlayerCurrencyText.text = string.Format("{0}", currency);


        PlayerPrefs.SetInt(levelData.levelNames[levelNumber], 1);

        PlayerPrefs.SetInt("Level Number", levelNumber);


        m_UnlockedLevelOptions.SetActive(true);
        m_LevelLockUI.SetActive(false);
        m_SelectLevelText.text = "Select Level";
        m_BuyLevelButton.SetActive(false);
    }
    public void BuyWeapon()
    {
        // Mirrors UnlockLevel: the label is filled first, then the confirm window opens only if
        // currency covers the weapon's price.
        m_BuyWeaponText.text = "Buy " + playerData.weaponNames[weaponNumber] + "\nfor\n$" + playerData.weaponPrice[weaponNumber].ToString("N0");
        if (currency >= playerData.weaponPrice[weaponNumber])
        {
            m_WeaponBuyConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }
    }
    public void ConfirmBuyWeapon()
    {
        m_WeaponBuyConfirmWindow.SetActive(false);
        // Numbered key; the name key written below is the one GetPlayerData loads.
        PlayerPrefs.SetInt("Weapon Unlocked" + weaponNumber.ToString(), 1);
        playerData.weaponUnlocked[weaponNumber] = true;

        currency = currency - playerData.weaponPrice[weaponNumber];
        playerData.playerCurrency = currency;
        PlayerPrefs.SetInt("Currency", currency);
        m_PlayerCurrencyText.text = string.Format("{0}", playerData.playerCurrency);

        PlayerPrefs.SetInt(playerData.weaponNames[weaponNumber], 1);


        m_UnlockedWeaponOptions.SetActive(true);
        m_WeaponUpgradesWindow.SetActive(true);
        m_WeaponLockUI.SetActive(false);
        m_SelectWeaponText.text = "Select Weapon";
        m_BuyWeaponButton.SetActive(false);
    }


    /// <summary>
    /// subLevelNumber comes from the button and is recorded on levelData before the energy check,
    /// so a refused start still changes it. Example: energy 0.6 becomes 0.4 and is saved; 0.1 would
    /// give -0.1 and opens the no-energy panel.
    /// </summary>
    public void Button_SubLevel(int subLevelNumber)
    {
        float energy = playerData.playerEnergy - 0.2f;
        levelData.subLevelNumber = subLevelNumber;

        if (energy >= 0)
        {
            playerData.playerEnergy = energy;
            PlayerPrefs.SetFloat("PlayerEnergy", energy);
            // Only shows the loading panel; no scene load is started here.
            m_LoadingPanel.SetActive(true);
        }
        else
        {
            m_NoEnergyPanel.SetActive(true);
        }

    }




    #endregion Level

    public void Button1_FreeCash()
    {
        // Only shows an interstitial; currency is not changed here.
        AdsScript.advertise.ShowInterstitial();
    }

    public void Button1_FreeEnergy()
    {
        AdsScript.advertise.ShowInterstitial();
        // Adds 0.2 while below 1 and redraws the bar but does not save it; the next
        // MinutesCheckTimer tick writes PlayerEnergy.
        if (playerData.playerEnergy < 1)
        {
            playerData.playerEnergy += 0.2f;
            m_PlayerEnergy.fillAmount = playerData.playerEnergy;
        }
    }




    public void Button_FreeEnergy()
    {
        // Shows an ad and the loading panel without charging or adding energy.
        AdsScript.advertise.ShowInterstitial();
        m_LoadingPanel.SetActive(true);
    }

    /// <summary>
    /// All four weapon upgrade buttons charge upgradeWeaponPrice[weaponNumber] and differ only in
    /// label text. Button_AcceptUpgrade rebuilds these exact strings, including the space before
    /// the line break in the Ammo label.
    /// </summary>
    public void Button_Damage()
    {
        m_WeaponUpgradeConfirmText.text = "Upgrade Damage\nfor\n$" + playerData.upgradeWeaponPrice[weaponNumber].ToString("N0");
        if (currency >= playerData.upgradeWeaponPrice[weaponNumber])
        {
            m_WeaponUpgradesConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }


    }
    public void Button_Range()
    {
        m_WeaponUpgradeConfirmText.text = "Upgrade Range\nfor\n$" + playerData.upgradeWeaponPrice[weaponNumber].ToString("N0");
        if (currency >= playerData.upgradeWeaponPrice[weaponNumber])
        {
            m_WeaponUpgradesConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }


    }
    public void Button_FireRate()
    {
        m_WeaponUpgradeConfirmText.text = "Upgrade Fire Rate\nfor\n$" + playerData.upgradeWeaponPrice[weaponNumber].ToString("N0");
        if (currency >= playerData.upgradeWeaponPrice[weaponNumber])
        {
            m_WeaponUpgradesConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }


    }
    public void Button_Ammo()
    {
        m_WeaponUpgradeConfirmText.text = "Upgrade Ammo \nfor\n$" + playerData.upgradeWeaponPrice[weaponNumber].ToString("N0");
        if (currency >= playerData.upgradeWeaponPrice[weaponNumber])
        {
            m_WeaponUpgradesConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }


    }

    public void Button_AcceptUpgrade()
    {
        // Every label is distinct, so at most one branch runs. If none matches, nothing is
        // deducted, but currency is still saved and the window closes. Example: price 500 and
        // currency 1200 on the Range label give currency 700 and range count plus 1.
        if (m_WeaponUpgradeConfirmText.text == "Upgrade Ammo \nfor\n$" + playerData.upgradeWeaponPrice[weaponNumber].ToString("N0"))
        {
            currency = currency - playerData.upgradeWeaponPrice[weaponNumber];
            playerData.weaponAmmo[weaponNumber] = playerData.weaponAmmo[weaponNumber] + 1;
            PlayerPrefs.SetInt("weaponAmmo" + weaponNumber.ToString(), playerData.weaponAmmo[weaponNumber]);
        }
        if (m_WeaponUpgradeConfirmText.text == "Upgrade Fire Rate\nfor\n$" + playerData.upgradeWeaponPrice[weaponNumber].ToString("N0"))
        {
            currency = currency - playerData.upgradeWeaponPrice[weaponNumber];
            playerData.weaponFireRate[weaponNumber] = playerData.weaponFireRate[weaponNumber] + 1;
            PlayerPrefs.SetInt("weaponFireRate" + weaponNumber.ToString(), playerData.weaponFireRate[weaponNumber]);
        }
        if (m_WeaponUpgradeConfirmText.text == "Upgrade Range\nfor\n$" + playerData.upgradeWeaponPrice[weaponNumber].ToString("N0"))
        {
            currency = currency - playerData.upgradeWeaponPrice[weaponNumber];
            playerData.weaponRange[weaponNumber] = playerData.weaponRange[weaponNumber] + 1;
            PlayerPrefs.SetInt("weaponRange" + weaponNumber.ToString(), playerData.weaponRange[weaponNumber]);
        }
        if (m_WeaponUpgradeConfirmText.text == "Upgrade Damage\nfor\n$" + playerData.upgradeWeaponPrice[weaponNumber].ToString("N0"))
        {
            currency = currency - playerData.upgradeWeaponPrice[weaponNumber];
            playerData.weaponDamage[weaponNumber] = playerData.weaponDamage[weaponNumber] + 1;
            PlayerPrefs.SetInt("weaponReloadingTime" + weaponNumber.ToString(), playerData.weaponDamage[weaponNumber]);
        }
        m_PlayerCurrencyText.text = string.Format("{0}", currency);
        playerData.playerCurrency = currency;
        PlayerPrefs.SetInt("Currency", currency);
        m_WeaponUpgradesConfirmWindow.SetActive(false);
        UpdateWeapon();
    }

    /// <summary>
    /// The four player upgrades share one flat price, upgradePlayerPrice, and only their labels
    /// differ.
    /// </summary>
    public void Button_Health()
    {
        m_PlayerUpgradeConfirmText.text = "Increase Health\nfor\n$" + playerData.upgradePlayerPrice.ToString("N0");
        if (currency >= playerData.upgradePlayerPrice)
        {
            m_PlayerUpgradesConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }


    }
    public void Button_Hunger()
    {
        m_PlayerUpgradeConfirmText.text = "Decrease Hunger rate\nfor\n$" + playerData.upgradePlayerPrice.ToString("N0");
        if (currency >= playerData.upgradePlayerPrice)
        {
            m_PlayerUpgradesConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }


    }
    public void Button_Thirst()
    {
        m_PlayerUpgradeConfirmText.text = "Decrease Thrist rate\nfor\n$" + playerData.upgradePlayerPrice.ToString("N0");
        if (currency >= playerData.upgradePlayerPrice)
        {
            m_PlayerUpgradesConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }


    }
    public void Button_Restore()
    {
        m_PlayerUpgradeConfirmText.text = "Upgrade Health Restoration Rate\nfor\n$" + playerData.upgradePlayerPrice.ToString("N0");
        if (currency >= playerData.upgradePlayerPrice)
        {
            m_PlayerUpgradesConfirmWindow.SetActive(true);
        }
        else
        {
            m_NotEnoughCash.SetActive(true);
        }


    }
    public void Button_AcceptPlayerUpgrade()
    {
        // Same exact-text dispatch as Button_AcceptUpgrade, matched against the labels from
        // Button_Health, Button_Hunger, Button_Thirst and Button_Restore, spelling included. Those
        // labels embed upgradePlayerPrice, so the comparison has to build its string from that
        // same expression.
        if (m_PlayerUpgradeConfirmText.text == "Increase Health\nfor\n$" + playerData.upgradePlayerPrice.ToString("N0"))
        {
            // Example: price 300, currency 900 and health 4 give currency 600 and health 5, both
            // saved.
            currency = currency - playerData.upgradePlayerPrice;
            playerData.playerHealth = playerData.playerHealth + 1;
            PlayerPrefs.SetInt("PlayerHealthUpgrade", playerData.playerHealth);
        }
        if (m_PlayerUpgradeConfirmText.text == "Decrease Hunger rate\nfor\n$" + playerData.upgradePlayerPrice.ToString("N0"))
        {
            currency = currency - playerData.upgradePlayerPrice;
            playerData.playerHunger = playerData.playerHunger + 1;
            PlayerPrefs.SetInt("PlayerHungerUpgrade", playerData.playerHunger);
        }
        if (m_PlayerUpgradeConfirmText.text == "Decrease Thrist rate\nfor\n$" + playerData.upgradePlayerPrice.ToString("N0"))
        {
            currency = currency - playerData.upgradePlayerPrice;
            playerData.playerThrist++;
            PlayerPrefs.SetInt("PlayerThristUpgrade", playerData.playerThrist);
        }
        if (m_PlayerUpgradeConfirmText.text == "Upgrade Health Restoration Rate\nfor\n$" + playerData.upgradePlayerPrice.ToString("N0"))
        {
            currency = currency - playerData.upgradePlayerPrice;
            playerData.playerRestore++;
            PlayerPrefs.SetInt("PlayerRestoreUpgrade", playerData.playerRestore);
        }
        m_PlayerCurrencyText.text = string.Format("{0}", currency);
        playerData.playerCurrency = currency;
        PlayerPrefs.SetInt("Currency", currency);
        m_PlayerUpgradesConfirmWindow.SetActive(false);
        UpdatePlayer();
    }

    /// <summary>
    /// Same rule as UpdateWeapon: each player stat's upgrade button is hidden once the count
    /// reaches 9.
    /// </summary>
    public void UpdatePlayer()
    {

        m_HealthSlider.value = playerData.playerHealth;
        m_ThirstSlider.value = playerData.playerThrist;
        m_HungerSlider.value = playerData.playerHunger;
        m_RestoreSlider.value = playerData.playerRestore;
        if (playerData.playerHealth >= 9)
        {
            m_UpgradeHealth.SetActive(false);
        }
        else
        {
            m_UpgradeHealth.SetActive(true);
        }
        if (playerData.playerThrist >= 9)
        {
            m_UpgradeThrist.SetActive(false);
        }
        else
        {
            m_UpgradeThrist.SetActive(true);
        }
        if (playerData.playerHunger >= 9)
        {
            m_UpgradeHunger.SetActive(false);
        }
        else
        {
            m_UpgradeHunger.SetActive(true);
        }
        if (playerData.playerRestore >= 9)
        {
            m_UpgradeRestore.SetActive(false);
        }
        else
        {
            m_UpgradeRestore.SetActive(true);
        }
    }

    public void Pause()
    {

        GameManager gm;
        try
        {
            // GameObject.Find returns null when there is no GameManager, and calling GetComponent
            // on that null throws. The catch turns this into an early return, so Pause does
            // nothing in a scene without one.
            gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        }
        catch
        {
            return;
        }
        // Toggles Time.timeScale between 1 and 0 and mirrors the state in gm.Pause.
        if (gm.Pause)
        {

            Time.timeScale = 1;
            gm.Pause = false;
        }
        else
        {

            Time.timeScale = 0;
            gm.Pause = true;
        }
    }

    public void QuitApplication()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }


    public static Menu_Manager Instance { get { return instance; } }

    #region Energy
    /// <summary>
    /// Turns time away into energy. The first run only stores a timestamp. The stamp is written
    /// with Convert.ToString and read with Convert.ToDateTime, which both use the current culture's
    /// format.
    /// </summary>
    public void MinutesCheck()
    {
        if (!PlayerPrefs.HasKey("PlayDate"))
        {
            DateTime currDay = DateTime.Now;
            string TimeNow = Convert.ToString(currDay);
            PlayerPrefs.SetString("PlayDate", TimeNow);
        }
        else
        {
            string lastTime = PlayerPrefs.GetString("PlayDate");
            DateTime lastDay = Convert.ToDateTime(lastTime);
            DateTime currDay = DateTime.Now;

            Debug.Log("LastDay: " + lastDay);
            Debug.Log("CurrDay: " + currDay);

            TimeSpan diff = currDay.Subtract(lastDay);

            // The whole minutes away: a gap of 1 hour 3 minutes reads as 63.
            int minutes = (int)diff.TotalMinutes;
            // Fewer than 5 minutes, including a negative gap if the clock went back, only
            // restamps.
            if (minutes < 5)
            {
                string TimeNow = Convert.ToString(currDay);
                PlayerPrefs.SetString("PlayDate", TimeNow);

                Debug.Log("<5 min Ene " + playerData.playerEnergy);
            }
            else if (minutes < 10)
            {
                // Mathf.Max only raises energy: after 7 minutes, 0.1 becomes 0.2 and 0.5 stays
                // 0.5.
                playerData.playerEnergy = Mathf.Max(playerData.playerEnergy, 0.2f);
                string TimeNow = Convert.ToString(currDay);
                PlayerPrefs.SetString("PlayDate", TimeNow);
                Debug.Log("5 min Ene " + playerData.playerEnergy);
                m_PlayerEnergy.fillAmount = playerData.playerEnergy;
            }
            else if (minutes < 15)
            {
                playerData.playerEnergy = Mathf.Max(playerData.playerEnergy, 0.4f);
                string TimeNow = Convert.ToString(currDay);
                PlayerPrefs.SetString("PlayDate", TimeNow);
                Debug.Log("10 min Ene " + playerData.playerEnergy);
                m_PlayerEnergy.fillAmount = playerData.playerEnergy;
            }
            else if (minutes < 20)
            {
                playerData.playerEnergy = Mathf.Max(playerData.playerEnergy, 0.6f);
                string TimeNow = Convert.ToString(currDay);
                PlayerPrefs.SetString("PlayDate", TimeNow);
                Debug.Log("15 min Ene " + playerData.playerEnergy);
                m_PlayerEnergy.fillAmount = playerData.playerEnergy;
            }
            else if (minutes == 20)
            {
                playerData.playerEnergy = Mathf.Max(playerData.playerEnergy, 0.8f);
                string TimeNow = Convert.ToString(currDay);
                PlayerPrefs.SetString("PlayDate", TimeNow);
                Debug.Log("20 min Ene " + playerData.playerEnergy);
                m_PlayerEnergy.fillAmount = playerData.playerEnergy;
            }
            else
            {
                playerData.playerEnergy = 1;
                string TimeNow = Convert.ToString(currDay);
                PlayerPrefs.SetString("PlayDate", TimeNow);
                Debug.Log(">20 min Ene " + playerData.playerEnergy);
                m_PlayerEnergy.fillAmount = playerData.playerEnergy;
            }
        }
    }

    /// <summary>
    /// Runs every 10 seconds from Start. While the bar is at or below 0.8 each tick adds 0.2, so an
    /// empty bar fills in five ticks, about 50 seconds. Each tick saves the bar.
    /// </summary>
    private void MinutesCheckTimer()
    {
        // Restamps PlayDate on every tick, so the next MinutesCheck counts from the last tick
        // rather than from the session start.
        DateTime currDay = DateTime.Now;
        string TimeNow = Convert.ToString(currDay);
        PlayerPrefs.SetString("PlayDate", TimeNow);
        Debug.Log("Ene " + playerData.playerEnergy);
        if (playerData.playerEnergy <= 0.8f)
        {
            playerData.playerEnergy += 0.2f;
            m_PlayerEnergy.fillAmount = playerData.playerEnergy;
        }
        PlayerPrefs.SetFloat("PlayerEnergy", playerData.playerEnergy);


    }

    #endregion
    #region Sound
    public void MutePressed(float newValue)
    {
        // Sets the global listener volume, so 0 silences all audio and 1 restores full volume.
        AudioListener.volume = newValue;

    }
    #endregion


    public void GoToMainMenu()
    {
        // Resets timeScale because Pause may have left it at 0. loadName is set before the
        // "Loading" scene loads.
        Time.timeScale = 1;
        Global.GetInstance().loadName = "MainMenu";
        SceneManager.LoadScene("Loading");
    }
    public void Facebook()
    {
        // Opens an external page in the browser or matching app.
        Application.OpenURL("https://www.facebook.com/example-studio/");
    }
    public void MoreApps()
    {
        // The market: scheme opens the Android store app; showAll=1 is passed along with the app
        // id.
        Application.OpenURL("market://details?id=com.example.animalhunt&showAll=1");
    }
    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.example.animalhunt");
    }
    public void RestartLevel()
    {
        // Reloads the active scene by handing its name to the Loading scene through Global.
        Global.GetInstance().loadName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("Loading");
    }
}
