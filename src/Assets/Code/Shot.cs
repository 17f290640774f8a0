/*
 * Runs the player's three-weapon turret: it reads pointer input on this object's collider, aims
 * the active weapon at the pointer, fires bullet objects, and keeps the on-screen ammo slot icons
 * and the saved ammo counts in step. indexgun picks the weapon (1, 2 or 3) and many methods branch
 * on it, so Gun1, Gun2 or Gun3 sets it before Update uses it. Weapon 1 fires once per press and
 * refills its slots one at a time on a timer. Weapons 2 and 3 fire repeatedly while held, spend
 * PlayerPrefs ammo counts, and refill their whole magazine only once it is empty. Clickdown and
 * Clickup arm and throw three consumable items, and while an item is armed Update makes its icon
 * follow the pointer; bullets and effects taken from the lists filled in Start are removed from
 * those lists once used.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Shot : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the Shot that woke, so other scripts can reach this component without
    /// holding a reference.
    /// </summary>
    public static Shot instance;
    /// <summary>
    /// Active weapon: 1 uses the ShotGun animators and objects, 2 the Uzi ones and 3 the M16 ones.
    /// Any other value makes the switches in this class do nothing, and DirObj and PoEx return
    /// null.
    /// </summary>
    public int indexgun;
    /// <summary>
    /// Rebuilt on each press as the z = 0 plane facing +z; the pointer ray is intersected with it
    /// to find weapon 1's target point.
    /// </summary>
    public Plane planGround;
    private float raydistance;
    /// <summary>
    /// World point under the pointer at the last press, used by SpawnBullet as the bullet target.
    /// </summary>
    private Vector3 point;
    public Transform TrasBullet;
    public Transform TrasExPlosionCanon;
    public Transform TrasExDameCanon;
    public Transform TrasIgShot;
    public Transform TransBullet2;
    public Transform TransExPlosionCanon2;
    public Transform TransExDameCanon2;
    public Transform TransIgShot2;
    public Transform TransPointSumtGun2;
    public Transform TransBullet3;
    public Transform TransExPlosionCanon3;
    public Transform TransExDameCanon3;
    public Transform TransIgShot3;
    public Transform TransPointSumtGun3;
    public Transform PointMoveGun2;
    public Transform PointMoveGun3;
    /// <summary>
    /// True between OnMouseDown and OnMouseUp on this object's collider; it gates firing, the
    /// weapon 2 and 3 move points, and pauses the weapon 1 refill timer while ammo is left.
    /// </summary>
    public bool touching;
    private bool fullshot;
    /// <summary>
    /// Shared refill timer: weapon 1's slot refill and the weapon 2 and 3 magazine refills all add
    /// to and reset this one value, with timedelay holding the threshold currently in force.
    /// </summary>
    public float timecount;
    private float timedelay;
    /// <summary>
    /// Accumulates while weapon 2 is held and is compared against timerdelaygun2, the gap between
    /// shots; the weapon 3 pair below works the same way.
    /// </summary>
    public float timercountgun2;
    public float timerdelaygun2;
    public float timercountgun3;
    public float timerdelaygun3;
    public GameObject CanonType;
    private Animator GunBodyM16;
    private Animator GunHeadM16;
    private Animator GunBodyShotGun;
    private Animator GunHeadShotGun;
    private Animator GunBodyUzi;
    private Animator GunHeadUzi;
    /// <summary>
    /// Random indices into PointSumtGun3 and PointSumtGun2, chosen anew for each shot of weapons 3
    /// and 2.
    /// </summary>
    private int indexpoint3;
    private int indexpoint2;
    /// <summary>
    /// Armed state for the three items: true from a Clickdown that found a positive saved count
    /// until the matching Clickup throws the item; while any of them is true, weapons 2 and 3 do
    /// not fire.
    /// </summary>
    public bool istouchbuttonfire;
    public bool istouchbuttontulanh;
    public bool istouchbuttonboom;
    /// <summary>
    /// Index of the last IgShot slot weapon 1 may fill, set in Start from the saved countbigclip;
    /// it is 5 by default, so six slots (0 to 5) are usable.
    /// </summary>
    public int indexgun1;
    /// <summary>
    /// Icon placed at the pointer while istouchbuttonboom is true; IgFireMove and IgTulanhMove do
    /// the same for the other two items.
    /// </summary>
    public GameObject IgBoomMove;
    /// <summary>
    /// Set on Clickdown and cleared on Clickup for the first item, whether or not it was armed;
    /// checkclickfire and checkclicktulanh follow the same pattern.
    /// </summary>
    public bool checkclickboom;

    public GameObject IgFireMove;
    public bool checkclickfire;
    public GameObject IgTulanhMove;
    public bool checkclicktulanh;
    /// <summary>
    /// Set by OnMouseDown; while true the weapon 1 refill waits 1.4 s instead of 0.6 s, and the
    /// first completed refill clears it.
    /// </summary>
    private bool isammo2;
    /// <summary>
    /// When true, presses do not fire, and weapons 2 and 3 neither refill nor shoot; weapon 1's
    /// refill timer does not check it.
    /// </summary>
    public bool isstoptouche;
    /// <summary>
    /// Reused each frame to inspect every active touch.
    /// </summary>
    private Touch t;
    private Vector3 dirfoward;

    /// <summary>
    /// Drives the body and head animators of the current weapon together: index 1 sets the bool
    /// "gun" on, 2 fires the "lendan" trigger (played on each refill in Update), 3 fires "die" and
    /// 4 fires "continue". Any other index, or an indexgun outside 1 to 3, changes nothing. The
    /// animators are looked up in Start, so this must not run before Start.
    /// </summary>
    public void GunAnimationTrue(int index)
    {
        if(index==1)
        {
            switch (indexgun)
            {
                case 1:
                    GunBodyShotGun.SetBool("gun", true);
                    GunHeadShotGun.SetBool("gun", true);
                    break;
                case 2:
                    GunBodyUzi.SetBool("gun", true);
                    GunHeadUzi.SetBool("gun", true);
                    break;
                case 3:
                    GunBodyM16.SetBool("gun", true);
                    GunHeadM16.SetBool("gun", true);
                    break;
            }
        }
        else if (index == 2)
        {
            switch (indexgun)
            {
                case 1:
                    GunBodyShotGun.SetTrigger("lendan");
                    GunHeadShotGun.SetTrigger("lendan");
                    break;
                case 2:
                    GunBodyUzi.SetTrigger("lendan");
                    GunHeadUzi.SetTrigger("lendan");
                    break;
                case 3:
                    GunBodyM16.SetTrigger("lendan");
                    GunHeadM16.SetTrigger("lendan");
                    break;
            }
        }
        else if (index == 3)
        {
            switch (indexgun)
            {
                case 1:
                    GunBodyShotGun.SetTrigger("die");
                    GunHeadShotGun.SetTrigger("die");
                    break;
                case 2:
                    GunBodyUzi.SetTrigger("die");
                    GunHeadUzi.SetTrigger("die");
                    break;
                case 3:
                    GunBodyM16.SetTrigger("die");
                    GunHeadM16.SetTrigger("die");
                    break;
            }
        }
        else if (index == 4)
        {
            switch (indexgun)
            {
                case 1:
                    GunBodyShotGun.SetTrigger("continue");
                    GunHeadShotGun.SetTrigger("continue");
                    break;
                case 2:
                    GunBodyUzi.SetTrigger("continue");
                    GunHeadUzi.SetTrigger("continue");
                    break;
                case 3:
                    GunBodyM16.SetTrigger("continue");
                    GunHeadM16.SetTrigger("continue");
                    break;
            }
        }
    }
    /// <summary>
    /// Counterpart of GunAnimationTrue for the bool only: index 1 turns "gun" off on both animators
    /// of the current weapon, which OnMouseUp does when a press ends.
    /// </summary>
    public void GunAnimationFalse(int index)
    {
        if (index == 1)
        {
            switch (indexgun)
            {
                case 1:
                    GunBodyShotGun.SetBool("gun", false);
                    GunHeadShotGun.SetBool("gun", false);
                    break;
                case 2:
                    GunBodyUzi.SetBool("gun", false);
                    GunHeadUzi.SetBool("gun", false);
                    break;
                case 3:
                    GunBodyM16.SetBool("gun", false);
                    GunHeadM16.SetBool("gun", false);
                    break;
            }
        }
    }
    /// <summary>
    /// Registers the singleton in Awake, which runs before any Start, so other scripts' Start
    /// methods can already use instance.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // Gun1 runs first, so weapon 1 is selected before the first Update.
        Gun1();
        CanonType = GameObject.FindGameObjectWithTag("canontype");

        // The animators sit at fixed child paths of the canontype object: child 1 holds M16, child
        // 2 Uzi and child 3 ShotGun, each with its body animator under its own child 0 and its
        // head animator on its child 1. Reordering that hierarchy breaks these lookups.
        GunBodyM16=CanonType.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>();
        GunHeadM16=CanonType.transform.GetChild(1).transform.GetChild(1).gameObject.GetComponent<Animator>();

        GunBodyUzi = CanonType.transform.GetChild(2).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>();
        GunHeadUzi = CanonType.transform.GetChild(2).transform.GetChild(1).gameObject.GetComponent<Animator>();

        GunBodyShotGun = CanonType.transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Animator>();
        GunHeadShotGun = CanonType.transform.GetChild(3).transform.GetChild(1).gameObject.GetComponent<Animator>();

        // Each list is filled from the children of its container transform in hierarchy order, and
        // that order decides which object every later search picks first.
        for (int i = 0; i < TrasBullet.childCount; i++)
        {
            Bullet.Add(TrasBullet.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExPlosionCanon.childCount; i++)
        {
            ExPlosionCanon.Add(TrasExPlosionCanon.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExDameCanon.childCount; i++)
        {
            ExDameCanon.Add(TrasExDameCanon.GetChild(i).gameObject);
        }
        // IgShot keeps the first child of each slot, not the slot itself: the child's active state
        // marks a slot loaded or empty, while the parent's active state marks whether the slot
        // exists at the current capacity.
        for (int i = 0; i < TrasIgShot.childCount; i++)
        {
            IgShot.Add(TrasIgShot.GetChild(i).gameObject.transform.GetChild(0).gameObject);
        }

        for (int i = 0; i < TransBullet2.childCount; i++)
        {
            Bullet2.Add(TransBullet2.GetChild(i).gameObject);
        }
        for (int i = 0; i < TransExPlosionCanon2.childCount; i++)
        {
            ExPlosionCanon2.Add(TransExPlosionCanon2.GetChild(i).gameObject);
        }
        for (int i = 0; i < TransExDameCanon2.childCount; i++)
        {
            ExDameCanon2.Add(TransExDameCanon2.GetChild(i).gameObject);
        }
        for (int i = 0; i < TransIgShot2.childCount; i++)
        {
            IgShot2.Add(TransIgShot2.GetChild(i).gameObject.transform.GetChild(0).gameObject);
        }
        // PointSumtGun2 and PointSumtGun3 are the targets weapons 2 and 3 shoot at; Update picks
        // from the first 14 and the first 8 entries, so the containers need at least that many
        // children.
        for (int i = 0; i < TransPointSumtGun2.childCount; i++)
        {
            PointSumtGun2.Add(TransPointSumtGun2.GetChild(i).gameObject);
        }

        for (int i = 0; i < TransBullet3.childCount; i++)
        {
            Bullet3.Add(TransBullet3.GetChild(i).gameObject);
        }
        for (int i = 0; i < TransExPlosionCanon3.childCount; i++)
        {
            ExPlosionCanon3.Add(TransExPlosionCanon3.GetChild(i).gameObject);
        }
        for (int i = 0; i < TransExDameCanon3.childCount; i++)
        {
            ExDameCanon3.Add(TransExDameCanon3.GetChild(i).gameObject);
        }
        for (int i = 0; i < TransIgShot3.childCount; i++)
        {
            IgShot3.Add(TransIgShot3.GetChild(i).gameObject.transform.GetChild(0).gameObject);
        }
        for (int i = 0; i < TransPointSumtGun3.childCount; i++)
        {
            PointSumtGun3.Add(TransPointSumtGun3.GetChild(i).gameObject);
        }

        // All slots are shown first, then the saved countbigclip hides those beyond capacity.
        // Counts 1 to 5 set indexgun1 to count + 5 and hide the slots from count + 6 on; for
        // example, count 3 gives indexgun1 = 8 and hides slot 9 onward, leaving nine slots. Count
        // 6 hides none, and any other value, 0 included, falls back to indexgun1 = 5 with six
        // slots.
        for (int i = 0; i < IgShot.Count; i++)
        {
            IgShot[i].gameObject.transform.parent.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("countbigclip") == 1)
        {
            indexgun1 = PlayerPrefs.GetInt("countbigclip") + 5;
            for (int i = 7; i < IgShot.Count; i++)
            {
                IgShot[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("countbigclip") == 2)
        {
            indexgun1 = PlayerPrefs.GetInt("countbigclip") + 5;
            for (int i = 8; i < IgShot.Count; i++)
            {
                IgShot[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("countbigclip") == 3)
        {
            indexgun1 = PlayerPrefs.GetInt("countbigclip") + 5;
            for (int i = 9; i < IgShot.Count; i++)
            {
                IgShot[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("countbigclip") == 4)
        {
            indexgun1 = PlayerPrefs.GetInt("countbigclip") + 5;
            for (int i = 10; i < IgShot.Count; i++)
            {
                IgShot[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        else if(PlayerPrefs.GetInt("countbigclip") == 5)
        {
            indexgun1 = PlayerPrefs.GetInt("countbigclip") + 5;
            for (int i = 11; i < IgShot.Count; i++)
            {
                IgShot[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("countbigclip") == 6)
        {
            indexgun1 = PlayerPrefs.GetInt("countbigclip") + 5;
        }

        else
        {
            indexgun1 = 5;
            for (int i = 6; i < IgShot.Count; i++)
            {
                IgShot[i].gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Button press for an item: 1 is boom, 2 fire and 3 tulanh. The item is armed only if its
    /// saved count is above zero, so a press with none left sets only the checkclick flag, and the
    /// matching Clickup throws nothing.
    /// </summary>
    public void Clickdown(int index)
    {
        if (index==1)
        {
            checkclickboom = true;
            if(PlayerPrefs.GetInt("countboom")>0&&checkclickboom)
            {
                istouchbuttonboom = true;
            }
        }
        else if(index==2)
        {
            checkclickfire = true;
            if (PlayerPrefs.GetInt("countfire")>0&&checkclickfire)
            {
                istouchbuttonfire = true;
            }
        }
        else if(index==3)
        {
            checkclicktulanh = true;
            if (PlayerPrefs.GetInt("counttulanh")>0&&checkclicktulanh)
            {
                istouchbuttontulanh = true;
            }
        }
    }
    /// <summary>
    /// Button release: if the item was armed, it is thrown through ThrowSimulation at the pointer's
    /// world x and y on the z = 0 plane, passing the same 1 to 3 code as the type. One is then
    /// taken off the saved count and saved at once, and the item UI is refreshed. The checkclick
    /// flag is cleared in every case.
    /// </summary>
    public void Clickup(int index)
    {
        if (index == 1)
        {
            if(istouchbuttonboom)
            {
                // For the first item only, a saved bantay value of 1 also calls
                // ManagerItem.BantayIntroDis before the throw.
                if(PlayerPrefs.GetInt("bantay")==1)
                {
                    ManagerItem.Instance.BantayIntroDis();
                }
                ThrowSimulation.Instance.Call(new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0), 1);
                PlayerPrefs.SetInt("countboom", PlayerPrefs.GetInt("countboom") - 1);
                PlayerPrefs.Save();
                ManagerItem.Instance.SetItemBoom();
                istouchbuttonboom = false;
            }
            checkclickboom = false;
        }
        else if(index==2)
        {
            if(istouchbuttonfire)
            {
                ThrowSimulation.Instance.Call(new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0), 2);
                PlayerPrefs.SetInt("countfire", PlayerPrefs.GetInt("countfire") - 1);
                PlayerPrefs.Save();
                ManagerItem.Instance.SetItemFire();
                istouchbuttonfire = false;
            }
            checkclickfire = false;
        }
        else if (index == 3)
        {
            if (istouchbuttontulanh)
            {
                ThrowSimulation.Instance.Call(new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0), 3);
                PlayerPrefs.SetInt("counttulanh", PlayerPrefs.GetInt("counttulanh") - 1);
                PlayerPrefs.Save();
                ManagerItem.Instance.SetItemTulanh();
                istouchbuttontulanh = false;
            }
            checkclicktulanh=false;
        }
    }
    /// <summary>
    /// Order matters: aiming and the item icons are updated before the UI check, so they keep
    /// following the pointer while it is over the UI, while everything after that check is skipped
    /// for that frame.
    /// </summary>
    private void Update()
    {
        if(isTouchEnter)
        {
            SetAngle();
        }
        if (istouchbuttonboom)
        {
            if(!IgBoomMove.activeInHierarchy)
            {
                IgBoomMove.SetActive(true);
            }
            IgBoomMove.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        }
        else
        {
            if(IgBoomMove.activeInHierarchy)
            {
                IgBoomMove.SetActive(false);
            }
        }
        if (istouchbuttonfire)
        {
            if (!IgFireMove.activeInHierarchy)
            {
                IgFireMove.SetActive(true);
            }
            IgFireMove.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        }
        else
        {
            if (IgFireMove.activeInHierarchy)
            {
                IgFireMove.SetActive(false);
            }
        }
        if (istouchbuttontulanh)
        {
            if (!IgTulanhMove.activeInHierarchy)
            {
                IgTulanhMove.SetActive(true);
            }
            IgTulanhMove.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        }
        else
        {
            if (IgTulanhMove.activeInHierarchy)
            {
                IgTulanhMove.SetActive(false);
            }
        }
        // If any touch is over a UI element, the rest of Update is skipped for this frame: no
        // press is handled, no refill timer advances, and weapons 2 and 3 do not fire.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            t = Input.GetTouch(i);
            if (EventSystem.current.IsPointerOverGameObject(t.fingerId)) // ignore touch
            {
                return;
            }
        }
        // A new press fires only while the pointer is already on this object's collider
        // (touching), not over the UI, not blocked by isstoptouche, and not while isgift is true.
        if (Input.GetMouseButtonDown(0)&&!isstoptouche)
        {
            if (touching == true)
            {
                if (EventSystem.current.IsPointerOverGameObject()) // ignore touch
                    return;
                if (!isgift)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    raydistance = 0;
                    // The shot target is where the pointer ray meets the z = 0 plane; if the ray
                    // misses that plane, the press does nothing.
                    planGround = new Plane(new Vector3(0, 0, 1), Vector3.zero);
                    if (planGround.Raycast(ray, out raydistance))
                    {
                        point = ray.GetPoint(raydistance);
                        
                        // Weapons 2 and 3 only start their animation here; their shots come from
                        // the held-fire sections further down. Weapon 1 fires once per press, and
                        // only if slot 0 is loaded.
                        if(indexgun==2)
                        {
                            GunAnimationTrue(1);
                        }
                        if (indexgun == 3)
                        {
                            GunAnimationTrue(1);
                        }
                        if (indexgun==1&&IgShot[0].gameObject.activeInHierarchy)
                        {
                            SpawnBullet();
                            GunAnimationTrue(1);
                        }
                    }
                }
            }
        }
        // While held, the move point of weapon 2 or 3 follows the pointer's x and y and keeps its
        // own z.
        if(indexgun==2&&touching)
        {
            PointMoveGun2.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, PointMoveGun2.position.z);
        }
        if (indexgun == 3 && touching)
        {
            PointMoveGun3.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, PointMoveGun3.position.z);
        }
        #region tu dong pha song
        // The weapon 1 refill runs only while slot indexgun1, the last usable one, is empty. While
        // the trigger is held with ammo left, the timer stays at 0, so refilling waits for a
        // release or an empty magazine. Each time the timer passes timedelay, the first empty slot
        // from index 0 is filled and "lendan" plays; that slot is never beyond indexgun1, since
        // indexgun1 is itself empty.
        if(indexgun==1)
        {
            if (!IgShot[indexgun1].gameObject.activeInHierarchy)
            {
                if (!touching || !IgShot[0].gameObject.activeInHierarchy)
                {
                    timecount += Time.deltaTime;
                    // The delay is 1.4 s when the magazine is empty or right after a press
                    // (isammo2), and 0.6 s otherwise. For example, after a press and release with
                    // ammo left, the first slot returns after 1.4 s and each further slot after
                    // 0.6 s.
                    if (!IgShot[0].gameObject.activeInHierarchy)
                    {
                        timedelay = 1.4f;
                    }
                    else if (timedelay != 1.4f && isammo2)
                    {
                        timedelay = 1.4f;
                    }
                    else if (timedelay != 0.6f && !isammo2)
                    {
                        timedelay = 0.6f;
                    }
                    if (timecount > timedelay)
                    {
                        timecount = 0;
                        isammo2 = false;
                        for (int i = 0; i < IgShot.Count; i++)
                        {
                            if (!IgShot[i].activeInHierarchy)
                            {
                                GunAnimationTrue(2);
                                IgShot[i].gameObject.SetActive(true);
                                break;
                            }

                        }

                    }
                }
                else
                {
                    timecount = 0;
                }
            }
        }
        
        #endregion
        // The weapon 2 refill starts only once the magazine is fully empty (slot 0 unloaded) and
        // saved countgun2 is positive. After 1.5 s on the shared timer, the first min(countgun2,
        // IgShot2.Count) slots are loaded at once; for example, countgun2 = 3 with ten slots loads
        // slots 0 to 2. Refilling does not change the saved count.
        if (indexgun==2)
        {
            if(PlayerPrefs.GetInt("countgun2")>0&&!isstoptouche)
            {
                if (!IgShot2[0].gameObject.activeInHierarchy)
                {
                    timecount += Time.deltaTime;
                    timedelay = 1.5f;
                    if (timecount > timedelay)
                    {
                        timecount = 0;
                        GunAnimationTrue(2);
                        if (PlayerPrefs.GetInt("countgun2") > IgShot2.Count)
                        {
                            for (int i = 0; i < IgShot2.Count; i++)
                            {
                                if (!IgShot2[i].activeInHierarchy)
                                {
                                    IgShot2[i].gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < PlayerPrefs.GetInt("countgun2"); i++)
                            {
                                if (!IgShot2[i].activeInHierarchy)
                                {
                                    IgShot2[i].gameObject.SetActive(true);
                                }
                            }
                        }

                    }
                }
            }
        }
        // The weapon 3 refill works the same as weapon 2's, using countgun3 and IgShot3.
        if (indexgun == 3)
        {
            if (PlayerPrefs.GetInt("countgun3") > 0&&!isstoptouche)
            {
                if (!IgShot3[0].gameObject.activeInHierarchy)
                {
                    timecount += Time.deltaTime;
                    timedelay = 1.5f;
                    if (timecount > timedelay)
                    {
                        timecount = 0;
                        GunAnimationTrue(2);
                        if (PlayerPrefs.GetInt("countgun3") > IgShot3.Count)
                        {
                            for (int i = 0; i < IgShot3.Count; i++)
                            {
                                if (!IgShot3[i].activeInHierarchy)
                                {
                                    IgShot3[i].gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < PlayerPrefs.GetInt("countgun3"); i++)
                            {
                                if (!IgShot3[i].activeInHierarchy)
                                {
                                    IgShot3[i].gameObject.SetActive(true);
                                }
                            }
                        }

                    }
                }
            }
        }
        #region BAN SUNG 2
        // Weapon 2 automatic fire: while held with no item armed and not blocked, it shoots each
        // time timercountgun2 passes timerdelaygun2. A shot needs slot 0 loaded. It empties the
        // highest loaded slot and takes one from saved countgun2, never below 0 and without
        // PlayerPrefs.Save, then refreshes the item UI. Finally it sends the first inactive
        // Bullet2 object toward a random PointSumtGun2 entry.
        if (indexgun == 2)
        {
            if (touching&&!istouchbuttontulanh&&!istouchbuttonboom&&!istouchbuttonfire&&!isstoptouche)
            {
                timercountgun2 += Time.deltaTime;
                if (timercountgun2 > timerdelaygun2)
                {
                    timercountgun2 = 0;
                        bool loaded2 = IgShot2[0].gameObject.activeInHierarchy;
                        if (loaded2)
                        {
                            // Scanning from the top empties the highest loaded slot, so slots
                            // drain from the end while slot 0 stays the loaded test.
                            for (int i = IgShot2.Count - 1; i >= 0; i--)
                            {
                                if (IgShot2[i].activeInHierarchy)
                                {
                                    IgShot2[i].gameObject.SetActive(false);
                                    break;
                                }
                            }
                            if (PlayerPrefs.GetInt("countgun2") > 0)
                            {
                                PlayerPrefs.SetInt("countgun2", PlayerPrefs.GetInt("countgun2") - 1);
                            }
                            ManagerItem.Instance.SetItemGun2();
                        }
                        if (loaded2)
                        {

                            // Random.Range with int arguments excludes the upper bound, so the
                            // index runs from 0 to 13.
                            indexpoint2 = Random.Range(0, 14);
                            for (int i = 0; i < Bullet2.Count; i++)
                            {
                                if (!Bullet2[i].activeInHierarchy)
                                {
                                    Bullet2[i].gameObject.SetActive(true);
                                    Bullet2[i].gameObject.GetComponent<Bullet>().MoveBullet(this.PointSumtGun2[indexpoint2].transform.position);
                                    // The fired bullet leaves the list, so later shots never pick
                                    // it again from here; SetExCanon runs 0.1 s later for the shot
                                    // effect.
                                    Bullet2.Remove(Bullet2[i].gameObject);
                                    MusicManager.Instance.Uzi_Shot();
                                    Invoke("SetExCanon", 0.1f);
                                    break;
                                }
                            }
                        }
                        else if(PlayerPrefs.GetInt("countgun2")<=0&&!UIManaer.Instance.BuyAmmoObj.activeInHierarchy)
                        {
                        UIManaer.Instance.BuyAmmoObj.SetActive(true);
                        }
                }
            }
            else
            {
                // While weapon 2 is not firing, the counter is parked at 0.3 rather than 0, so a
                // new press fires sooner. With timerdelaygun2 = 0.35, the first shot comes after
                // about 0.05 s of holding and later ones every 0.35 s.
                if (timercountgun2 != 0.3f)
                {
                    timercountgun2 = 0.3f;
                }
            }
        }
        #endregion
        #region BAN SUNG 3
        // Weapon 3 automatic fire works the same as weapon 2's, using countgun3, IgShot3, Bullet3,
        // eight target points (0 to 7) and timerdelaygun3.
        if (indexgun == 3)
        {
            if (touching&&!istouchbuttontulanh&&!istouchbuttonboom&&!istouchbuttonfire&&!isstoptouche)
            {
                timercountgun3 += Time.deltaTime;
                if (timercountgun3 > timerdelaygun3)
                {
                    timercountgun3 = 0;
                        bool loaded3 = IgShot3[0].gameObject.activeInHierarchy;
                        if (loaded3)
                        {
                            for (int i = IgShot3.Count - 1; i >= 0; i--)
                            {
                                if (IgShot3[i].activeInHierarchy)
                                {
                                    IgShot3[i].gameObject.SetActive(false);
                                    break;
                                }
                            }
                            if (PlayerPrefs.GetInt("countgun3") > 0)
                            {
                                PlayerPrefs.SetInt("countgun3", PlayerPrefs.GetInt("countgun3") - 1);
                            }
                            ManagerItem.Instance.SetItemGun3();
                        }
                        if (loaded3)
                        {
                            indexpoint3 = Random.Range(0, 8);
                            for (int i = 0; i < Bullet3.Count; i++)
                            {
                                if (!Bullet3[i].activeInHierarchy)
                                {
                                    Bullet3[i].gameObject.SetActive(true);
                                    Bullet3[i].gameObject.GetComponent<Bullet>().MoveBullet(this.PointSumtGun3[indexpoint3].transform.position);
                                    Bullet3.Remove(Bullet3[i].gameObject);
                                    MusicManager.Instance.M16_Shot();
                                    Invoke("SetExCanon", 0.1f);
                                    break;
                                }
                            }
                        }
                        else if(PlayerPrefs.GetInt("countgun3")<=0&&!UIManaer.Instance.BuyAmmoObj.activeInHierarchy)
                        {
                        UIManaer.Instance.BuyAmmoObj.SetActive(true);
                        }
                }
            }
            else
            {
                if(timercountgun3!=0.3f)
                {
                    timercountgun3 = 0.3f;
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Unity calls OnMouseDown and the other OnMouse methods only through this object's collider,
    /// which BoxDis and BoxEna switch off and on. A press marks touching and makes the next weapon
    /// 1 refill use the longer delay.
    /// </summary>
    private void OnMouseDown()
    {
        isammo2 = true;
        touching = true;
    }
    /// <summary>
    /// While true, the press branch in Update is skipped, so weapon 1 cannot fire; the held fire of
    /// weapons 2 and 3 does not check it.
    /// </summary>
    public bool isgift;
    public bool isdownobj;
    /// <summary>
    /// True while the pointer is over the collider, and Update then aims the active weapon every
    /// frame; while ischeckMouse is true, enter and exit leave it unchanged.
    /// </summary>
    public bool isTouchEnter;
    public bool ischeckMouse;
    private void OnMouseEnter()
    {
        if (!ischeckMouse)
        {
            isTouchEnter = true;
        }
    }
    private void OnMouseExit()
    {
        if (!ischeckMouse)
        {
            isTouchEnter = false;
        }
    }
    /// <summary>
    /// Ends a press: held fire for weapons 2 and 3 stops, weapon 1 may refill while still loaded,
    /// and the "gun" animation bool turns off.
    /// </summary>
    private void OnMouseUp()
    {
        isdownobj = false;
        touching = false;
        GunAnimationFalse(1);
    }
    #region BAN DAN
    /// <summary>
    /// Minimum gap between weapon 1 shots; it is added to Time.time, so it counts in seconds.
    /// </summary>
    public float msBetweenShots;
    float nextShotTime;
    /// <summary>
    /// One set of lists per weapon: bullets, effects placed at the weapon's PoEx point after a shot
    /// (ExPlosionCanon), effects placed by SetDameCanonEx (ExDameCanon), and ammo slot icons
    /// (IgShot). Lists without a suffix belong to weapon 1, and those suffixed 2 and 3 to those
    /// weapons.
    /// </summary>
    public List<GameObject> Bullet = new List<GameObject>();
    public List<GameObject> ExPlosionCanon = new List<GameObject>();
    public List<GameObject> ExDameCanon = new List<GameObject>();
    public List<GameObject> IgShot = new List<GameObject>();

    public List<GameObject> Bullet2 = new List<GameObject>();
    public List<GameObject> ExPlosionCanon2 = new List<GameObject>();
    public List<GameObject> ExDameCanon2 = new List<GameObject>();
    public List<GameObject> IgShot2 = new List<GameObject>();
    public List<GameObject> PointSumtGun2 = new List<GameObject>();

    public List<GameObject> Bullet3 = new List<GameObject>();
    public List<GameObject> ExPlosionCanon3 = new List<GameObject>();
    public List<GameObject> ExDameCanon3 = new List<GameObject>();
    public List<GameObject> IgShot3 = new List<GameObject>();
    public List<GameObject> PointSumtGun3 = new List<GameObject>();

    public RaycastHit2D[] hit;
    /// <summary>
    /// Fires weapon 1 toward point, at most once per msBetweenShots; if the time check fails, the
    /// press does nothing. Otherwise the highest loaded slot is emptied, and the first inactive
    /// Bullet object is activated, sent with MoveBullet and dropped from the list, with SetExCanon
    /// following 0.1 s later.
    /// </summary>
    void SpawnBullet()
    {
        if (Time.time > nextShotTime)
        {
            nextShotTime = Time.time + msBetweenShots;
                if (IgShot[0].gameObject.activeInHierarchy)
                {
                    for (int i = IgShot.Count - 1; i >= 0; i--)
                    {
                        if (IgShot[i].activeInHierarchy)
                        {
                            IgShot[i].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                for (int i = 0; i < Bullet.Count; i++)
                {
                    if (!Bullet[i].activeInHierarchy)
                    {
                        Bullet[i].gameObject.SetActive(true);
                        Bullet[i].gameObject.GetComponent<Bullet>().MoveBullet(point);
                        Bullet.Remove(Bullet[i].gameObject);
                        MusicManager.Instance.ShotGun_Shot();
                        Invoke("SetExCanon", 0.1f);
                        break;
                    }
                }
            }
    }
    #endregion
    /// <summary>
    /// Returns the object that turns to face the pointer for the current weapon, or null for an
    /// indexgun outside 1 to 3; SetAngle calls it twice per frame.
    /// </summary>
    GameObject DirObj()
    {
        GameObject gameObject = null;
        switch (indexgun)
        {
            case 1:
                gameObject = SetDirObjShotGun.gameObject;
                break;
            case 2:
                gameObject = SetDirObjUzi.gameObject;
                break;
            case 3:
                gameObject = SetDirObjM16.gameObject;
                break;
            default:
                break;
        }
        return gameObject;
    }
    public Transform SetDirObjShotGun;
    public Transform SetDirObjUzi;
    public Transform SetDirObjM16;
    /// <summary>
    /// Turns the current weapon's aim object about z toward the pointer's world x and y. Atan2
    /// gives the angle from the +x axis; for example, a pointer 2 units right and 2 units up from
    /// the object gives atan2(2, 2) = 45 degrees.
    /// </summary>
    void SetAngle()
    {
        var difference = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0) - DirObj().transform.position;
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        DirObj().transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotationZ));
    }

    public Transform PoShotGunEx;
    public Transform PoUziEx;
    public Transform PoM16Ex;
    /// <summary>
    /// Returns the point whose position and rotation SetExCanon copies onto the current weapon's
    /// shot effect; null for an indexgun outside 1 to 3.
    /// </summary>
    private Transform PoEx()
    {
        Transform transform = null;
        switch (indexgun)
        {
            case 1:
                transform = PoShotGunEx;
                break;
            case 2:
                transform = PoUziEx;
                break;
            case 3:
                transform = PoM16Ex;
                break;
            default:
                break;
        }
        return transform;
    }
    /// <summary>
    /// Runs through Invoke 0.1 s after each shot and reads indexgun when it runs, not when the shot
    /// was fired. It takes the first inactive effect from the current weapon's ExPlosionCanon list,
    /// places it at PoEx with the same Euler angles, activates it and removes it from the list; if
    /// none is inactive, nothing appears.
    /// </summary>
    void SetExCanon()
    {
        switch (indexgun)
        {
            case 1:
                for (int i = 0; i < ExPlosionCanon.Count; i++)
                {
                    if (!ExPlosionCanon[i].gameObject.activeInHierarchy)
                    {
                        ExPlosionCanon[i].gameObject.transform.position = PoEx().position;
                        ExPlosionCanon[i].gameObject.transform.eulerAngles = new Vector3(PoEx().eulerAngles.x, PoEx().eulerAngles.y, PoEx().eulerAngles.z);
                        ExPlosionCanon[i].gameObject.SetActive(true);

                        ExPlosionCanon.Remove(ExPlosionCanon[i].gameObject);
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < ExPlosionCanon2.Count; i++)
                {
                    if (!ExPlosionCanon2[i].gameObject.activeInHierarchy)
                    {
                        ExPlosionCanon2[i].gameObject.transform.position = PoEx().position;
                        ExPlosionCanon2[i].gameObject.transform.eulerAngles = new Vector3(PoEx().eulerAngles.x, PoEx().eulerAngles.y, PoEx().eulerAngles.z);
                        ExPlosionCanon2[i].gameObject.SetActive(true);

                        ExPlosionCanon2.Remove(ExPlosionCanon2[i].gameObject);
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < ExPlosionCanon3.Count; i++)
                {
                    if (!ExPlosionCanon3[i].gameObject.activeInHierarchy)
                    {
                        ExPlosionCanon3[i].gameObject.transform.position = PoEx().position;
                        ExPlosionCanon3[i].gameObject.transform.eulerAngles = new Vector3(PoEx().eulerAngles.x, PoEx().eulerAngles.y, PoEx().eulerAngles.z);
                        ExPlosionCanon3[i].gameObject.SetActive(true);

                        ExPlosionCanon3.Remove(ExPlosionCanon3[i].gameObject);
                        break;
                    }
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Places a weapon 1 effect at po: the first inactive ExDameCanon entry is moved there,
    /// activated and removed from the list, so each entry is used once, and with none left the call
    /// does nothing. SetDameCanonEx2 and SetDameCanonEx3 do the same for weapons 2 and 3.
    /// </summary>
    public void SetDameCanonEx(Vector3 po)
    {
        for (int i = 0; i < ExDameCanon.Count; i++)
        {
            if (!ExDameCanon[i].gameObject.activeInHierarchy)
            {
                ExDameCanon[i].gameObject.transform.position = po;
                ExDameCanon[i].gameObject.SetActive(true);

                ExDameCanon.Remove(ExDameCanon[i].gameObject);
                break;
            }
        }
    }
    public void SetDameCanonEx2(Vector3 po)
    {
        for (int i = 0; i < ExDameCanon2.Count; i++)
        {
            if (!ExDameCanon2[i].gameObject.activeInHierarchy)
            {
                ExDameCanon2[i].gameObject.transform.position = po;
                ExDameCanon2[i].gameObject.SetActive(true);

                ExDameCanon2.Remove(ExDameCanon2[i].gameObject);
                break;
            }
        }
    }
    public void SetDameCanonEx3(Vector3 po)
    {
        for (int i = 0; i < ExDameCanon3.Count; i++)
        {
            if (!ExDameCanon3[i].gameObject.activeInHierarchy)
            {
                ExDameCanon3[i].gameObject.transform.position = po;
                ExDameCanon3[i].gameObject.SetActive(true);

                ExDameCanon3.Remove(ExDameCanon3[i].gameObject);
                break;
            }
        }
    }


    /// <summary>
    /// Switching the BoxCollider2D off stops the OnMouse callbacks, and with them new presses,
    /// until BoxEna turns it back on.
    /// </summary>
    public void BoxDis()
    {
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }
    public void BoxEna()
    {
        this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    public GameObject BangGun1;
    public GameObject BangGun2;
    public GameObject BangGun3;
    public GameObject XanhGun1;
    public GameObject XanhGun2;
    public GameObject XanhGun3;

    public GameObject ObjShotGun, ObjUzi, ObjM16;

    /// <summary>
    /// Selects weapon 1. indexgun changes on every call, but the shown objects are swapped only
    /// when XanhGun1 is not already active, so a repeated call changes nothing else. Unlike Gun2
    /// and Gun3, it does not resync the weapon 2 and 3 slots.
    /// </summary>
    public void Gun1()
    {
        indexgun = 1;
        if(!XanhGun1.activeInHierarchy)
        {
                BangGun1.SetActive(true);
                XanhGun1.SetActive(true);

                BangGun2.SetActive(false);
                XanhGun2.SetActive(false);

                BangGun3.SetActive(false);
                XanhGun3.SetActive(false);

                ObjShotGun.SetActive(true);
                ObjUzi.SetActive(false);
                ObjM16.SetActive(false);
        }

    }
    /// <summary>
    /// Selects weapon 2, swapping the shown objects if needed, then resyncs the weapon 2 and 3 ammo
    /// slots with their saved counts.
    /// </summary>
    public void Gun2()
    {
        indexgun = 2;

        if (!XanhGun2.activeInHierarchy)
        {

            BangGun2.SetActive(true);
            XanhGun2.SetActive(true);

            BangGun1.SetActive(false);
            XanhGun1.SetActive(false);

            BangGun3.SetActive(false);
            XanhGun3.SetActive(false);

            ObjShotGun.SetActive(false);
            ObjUzi.SetActive(true);
            ObjM16.SetActive(false);
        }
        BulletSetGun();
    }
    /// <summary>
    /// Selects weapon 3 the same way Gun2 selects weapon 2.
    /// </summary>
    public void Gun3()
    {
        indexgun = 3;
        if (!XanhGun3.activeInHierarchy)
        {

            BangGun2.SetActive(false);
            XanhGun2.SetActive(false);

            BangGun1.SetActive(false);
            XanhGun1.SetActive(false);


            BangGun3.SetActive(true);
            XanhGun3.SetActive(true);

            ObjShotGun.SetActive(false);
            ObjUzi.SetActive(false);
            ObjM16.SetActive(true);

        }
        BulletSetGun();
    }
    /// <summary>
    /// Makes the visible slots of weapons 2 and 3 match their saved counts. A count of 0 or less
    /// empties every slot; a count below the slot total empties all slots and then loads the first
    /// count slots; any larger count loads every slot. For example, countgun3 = 4 with eight slots
    /// leaves slots 0 to 3 loaded.
    /// </summary>
    void BulletSetGun()
    {
        if (PlayerPrefs.GetInt("countgun2") <= 0)
        {
            for (int i = 0; i < IgShot2.Count; i++)
            {
                if (IgShot2[i].activeInHierarchy)
                {
                    IgShot2[i].gameObject.SetActive(false);
                }
            }
        }
        else if (PlayerPrefs.GetInt("countgun2") < IgShot2.Count)
        {
            for (int i = 0; i < IgShot2.Count; i++)
            {
                if (IgShot2[i].activeInHierarchy)
                {
                    IgShot2[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < PlayerPrefs.GetInt("countgun2"); i++)
            {
                if (!IgShot2[i].activeInHierarchy)
                {
                    IgShot2[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < IgShot2.Count; i++)
            {
                if (!IgShot2[i].activeInHierarchy)
                {
                    IgShot2[i].gameObject.SetActive(true);
                }
            }
        }

        if (PlayerPrefs.GetInt("countgun3") <= 0)
        {
            for (int i = 0; i < IgShot3.Count; i++)
            {
                if (IgShot3[i].activeInHierarchy)
                {
                    IgShot3[i].gameObject.SetActive(false);
                }
            }
        }
        else if (PlayerPrefs.GetInt("countgun3") < IgShot3.Count)
        {
            for (int i = 0; i < IgShot3.Count; i++)
            {
                if (IgShot3[i].activeInHierarchy)
                {
                    IgShot3[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < PlayerPrefs.GetInt("countgun3"); i++)
            {
                if (!IgShot3[i].activeInHierarchy)
                {
                    IgShot3[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < IgShot3.Count; i++)
            {
                if (!IgShot3[i].activeInHierarchy)
                {
                    IgShot3[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
