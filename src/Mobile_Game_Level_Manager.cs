/*
 * Reads the chosen level in Awake and turns on hazards by level in Start. Water pickups appear on
 * every level except 1, and the crack on every level except 1 and 2. Mouse pickups appear only on
 * level 4, and one spray pickup is always placed. Each pickup is instantiated as a child of this
 * object on a 100-unit grid. A new spray appears only when SpawnPickupsSpray is called again,
 * which the snake and the crack do. Water and mouse pickups keep spawning every 6 seconds for as
 * long as this object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mobile_Game_Level_Manager : MonoBehaviour
{
    private int _level;

    //Pickup Spray
    private int SpawnOfPickupSprayPositionX;
    private int SpawnOfPickupSprayPositionY;
    [SerializeField] private GameObject prefabPickupSpray;
    private GameObject spawnerForPickupSpray;
    private RectTransform rtrSpawnerForPickupSpray;

    //Pickup Water
    private int SpawnOfPickupWaterPositionX;
    private int SpawnOfPickupWaterPositionY;
    [SerializeField] private GameObject prefabPickupWater;
    private GameObject spawnerForPickupWater;
    private RectTransform rtrSpawnerForPickupWater;

    //Pickup Mouse
    private int SpawnOfPickupMousePositionX;
    private int SpawnOfPickupMousePositionY;
    [SerializeField] private GameObject prefabPickupMouse;
    private GameObject spawnerForPickupMouse;
    private RectTransform rtrSpawnerForPickupMouse;

    //Crack
    [SerializeField] private GameObject _Crack;
    private RectTransform rtrCrack;

    /* If level is 3 crack will appear
     If level is 4 mouse will appear
    */

    void Awake()
    {
        // Reading the level in Awake sets _level before Start picks features. If no level was ever
        // saved, GetInt returns 0, and level 0 gets both water and the crack.
        _level = PlayerPrefs.GetInt("Level");
    }

    void Start()
    {
        if (_level != 1)
        {
            //Pickup Water
            StartCoroutine(SpawnPickupsWater());
        }


        if (_level != 1 && _level != 2)
        {
            //Crack
            _Crack.SetActive(true);
            rtrCrack = _Crack.GetComponent<RectTransform>();
            // Places the crack at x 400 with a random y between -300 and 300.
            rtrCrack.localPosition = new Vector3(400, Random.Range(300f, -300f), 0);
        }


        if (_level == 4)
        {
            //Mouse
            StartCoroutine(SpawnPickupsMouse());
        }

        //Pickup Spray
        SpawnPickupsSpray();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnPickupsSpray()
    {
        // Integer Random.Range excludes its upper bound, so x is -8..6 and y is -5..4. Multiplied
        // by 100 this gives x in -800..600 and y in -500..400; for example, rolls of 3 and -2 put
        // the spray at (300, -200).
        SpawnOfPickupSprayPositionX = Random.Range(-8, 7);
        SpawnOfPickupSprayPositionX *= 100;
        SpawnOfPickupSprayPositionY = Random.Range(-5, 5);
        SpawnOfPickupSprayPositionY *= 100;

        // The field holds only the newest instance; earlier ones stay in the scene until their own
        // trigger code destroys them.
        spawnerForPickupSpray = Instantiate(prefabPickupSpray, gameObject.transform);
        rtrSpawnerForPickupSpray = spawnerForPickupSpray.GetComponent<RectTransform>();
        rtrSpawnerForPickupSpray.localPosition = new Vector3(SpawnOfPickupSprayPositionX, SpawnOfPickupSprayPositionY, 0);
    }


    private IEnumerator SpawnPickupsWater()
    {
        // Spawns one water immediately and then another every 6 seconds, on the same grid as the
        // spray, until this object is destroyed.
        while (true)
        {
            SpawnOfPickupWaterPositionX = Random.Range(-8, 7);
            SpawnOfPickupWaterPositionX *= 100;
            SpawnOfPickupWaterPositionY = Random.Range(-5, 5);
            SpawnOfPickupWaterPositionY *= 100;

            spawnerForPickupWater = Instantiate(prefabPickupWater, gameObject.transform);
            rtrSpawnerForPickupWater = spawnerForPickupWater.GetComponent<RectTransform>();
            rtrSpawnerForPickupWater.localPosition = new Vector3(SpawnOfPickupWaterPositionX, SpawnOfPickupWaterPositionY, 0);

            yield return new WaitForSeconds(6);
        }
    }


    private IEnumerator SpawnPickupsMouse()
    {
        while (true)
        {
            // Each mouse starts at the left edge, x -800, on a random grid row; its own script
            // then moves it right.
            SpawnOfPickupMousePositionX = -8;
            SpawnOfPickupMousePositionX *= 100;
            SpawnOfPickupMousePositionY = Random.Range(-5, 5);
            SpawnOfPickupMousePositionY *= 100;

            spawnerForPickupMouse = Instantiate(prefabPickupMouse, gameObject.transform);
            rtrSpawnerForPickupMouse = spawnerForPickupMouse.GetComponent<RectTransform>();
            rtrSpawnerForPickupMouse.localPosition = new Vector3(SpawnOfPickupMousePositionX, SpawnOfPickupMousePositionY, 0);

            yield return new WaitForSeconds(6);
        }
    }

}
