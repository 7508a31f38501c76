/*
 * Lets the player pick up a key or a crown and change outfit, either by taking a guard's clothes
 * or by getting their own back, through a trigger on a child of the player object. Trigger enter
 * and exit record which candidate is in reach, and one press of EquipRightMobile tries all three
 * actions on whatever is recorded. An outfit change spawns a new player prefab in place of the old
 * one, retargets the camera and destroys the old player behind a fade. canChangeCloth blocks a
 * second change until the coroutine ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Invector;

public class PickUp : MonoBehaviour {

    Image PickUpButton;
    public GameObject Key;
    public GameObject Cloth;
    public GameObject Crown;

    v3rdPersonCamera Cam;
    GameObject Player;

    GameObject DeadBody_DarkFox, DeadBody_BraveLion, DeadBody_Guard, Player_DarkFox, Player_BraveLion, Player_Guard;
    PlayerPref playerPref;

    /// <summary>
    /// True while an outfit change is running; while it is set, trigger events do not replace
    /// Cloth, so the coroutine keeps its object.
    /// </summary>
    bool canChangeCloth;

    /// <summary>
    /// Candidates are matched by exact object name, and a later entry with the same name replaces
    /// the earlier one.
    /// </summary>
    void OnTriggerEnter(Collider C) {
        if (C.gameObject.name == "Key") {
            Key = C.gameObject;
            PickUpButton.enabled = true;
        }
        if (C.gameObject.name == "CLOTH" && !canChangeCloth)
            Cloth = C.gameObject;
        if (C.gameObject.name == "PlayerCloth" && !canChangeCloth)
            Cloth = C.gameObject;
        if (C.gameObject.name == "Crown")
            Crown = C.gameObject;


    }


    void OnTriggerExit(Collider C) {
        // Exit compares against the stored object, so leaving a different key or crown keeps the
        // recorded one.
        if (C.gameObject.Equals(Key)) {
            Key = null;
            PickUpButton.enabled = false;
        }
        if (C.gameObject.Equals(Cloth) && !canChangeCloth)
            Cloth = null;
        if (C.gameObject.Equals(Crown))
            Crown = null;

    }

    void Start() {
        playerPref = GameObject.Find("PlayerPref").GetComponent<PlayerPref>();
        DeadBody_DarkFox = playerPref.DeadBody_DarkFox;
        DeadBody_BraveLion = playerPref.DeadBody_BraveLion;
        DeadBody_Guard = playerPref.DeadBody_Guard;
        Player_DarkFox = playerPref.Player_DarkFox;
        Player_BraveLion = playerPref.Player_BraveLion;
        Player_Guard = playerPref.Player_Guard;

        // This component must sit on a direct child of the player, because the key is attached to
        // that parent.
        Player = transform.parent.gameObject;
        PickUpButton = GameObject.Find("EquipRight").GetComponent<Image>();
        Cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>();
    }

    void Update() {
        if (CrossPlatformInputManager.GetButtonDown("EquipRightMobile")) {
            PickUpKey();
            ChangeCloth();
            PickUpCrown();
        }
    }

    void ChangeCloth() {
        // Cloth with no parent, or under a parent without v_AIController, starts a change; cloth
        // whose parent has v_AIController is refused and the flag is reset.
        if (Cloth != null && !canChangeCloth) {
            canChangeCloth = true;
            if (!Cloth.transform.parent) {
                StartCoroutine(ChangeClothCoroutine(false));
            } else if (!Cloth.transform.parent.GetComponent<v_AIController>()) {
                StartCoroutine(ChangeClothCoroutine(true));
            } else {
                canChangeCloth = false;
            }
        }
    }

    System.Collections.IEnumerator ChangeClothCoroutine(bool HavingParent) {
        GameObject.Find("Fade").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(1f);

        // Clothing on a body is replaced by a dead body matching the current character, and the
        // player becomes Guard. Loose PlayerCloth restores the saved selection, and any other
        // loose cloth gives Guard.
        if (HavingParent) {
            Cloth = Cloth.transform.parent.gameObject;
            if (PlayerPrefs.GetString("Player") == "DarkFox") //Instantiate Dead Player character
                Instantiate(DeadBody_DarkFox, Cloth.transform.position, Cloth.transform.rotation);
            else if (PlayerPrefs.GetString("Player") == "BraveLion")
                Instantiate(DeadBody_BraveLion, Cloth.transform.position, Cloth.transform.rotation);
            else
                Instantiate(DeadBody_Guard, Cloth.transform.position, Cloth.transform.rotation);

            PlayerPrefs.SetString("Player", "Guard");
            // Destroy takes effect at the end of the frame, so Cloth can still be read below.
            Destroy(Cloth);
        } else if (Cloth.name == "PlayerCloth") {
            PlayerPrefs.SetString("Player", PlayerPrefs.GetString("SelectPlayer"));
        } else {
            PlayerPrefs.SetString("Player", "Guard");
        }

        // The Player pref is written before GameManager.ChangeCloth runs.
        GameObject.Find("GM").GetComponent<GameManager>().ChangeCloth();

        // The old player is found before the new prefab is instantiated; after that, the tag
        // lookup could return the new one.
        GameObject OldPlayer = GameObject.FindGameObjectWithTag("Player");



        GameObject Player;

        // The restored character's prefab or the Guard's is spawned here, at the old player's pose.
        if (Cloth.name == "PlayerCloth")
            Player = Instantiate(PlayerPrefs.GetString("Player") == "BraveLion" ? Player_BraveLion : Player_DarkFox, OldPlayer.transform.position, OldPlayer.transform.rotation);
        else
            Player = Instantiate(Player_Guard, OldPlayer.transform.position, OldPlayer.transform.rotation);

        // The camera follows the new player at once, while the screen is still faded.
        Cam.target = Player.transform;

        Destroy(Cloth);
        yield return new WaitForSeconds(1f);

        // The old player is moved far away and removed 1.1 seconds later, just after the next
        // one-second wait.
        OldPlayer.transform.position = new Vector3(1000f, 1000f, 1000f);
        Destroy(OldPlayer, 1.1f); // Delay destroy of current player. 

        yield return new WaitForSeconds(1f);
        GameObject.Find("Fade").GetComponent<Fading>().BeginFade(-1);

        // Clearing Cloth and the flag last lets the next change begin.
        Cloth = null;
        canChangeCloth = false;
    }

    void PickUpKey() {
        if (Key != null) {
            GameObject.Find("GM").GetComponent<GameManager>().PickUpKey();
            // The key becomes a child of the player, placed one unit up and 0.35 behind its
            // origin; Key is cleared so a repeat press does not pick it up again.
            Key.transform.parent = Player.transform;
            Key.transform.localPosition = new Vector3(0f, 1f, -0.35f);
            Key.transform.localRotation = Quaternion.identity;

            Key = null;
        }
    }

    void PickUpCrown() {
        if (Crown != null) {
            // GameManager is told before the crown is destroyed.
            GameObject.Find("GM").GetComponent<GameManager>().PickUpCrown();
            Destroy(Crown);
            Crown = null;
        }
    }
}
