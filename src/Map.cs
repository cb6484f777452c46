/*
 * Models each floor as a grid of rooms and moves a monster across that grid in real time. Map2D
 * holds one LevelData per cell. MapMover counts its timers down with Time.deltaTime, so Update
 * must be called every frame. After a start delay the mover steps one cell every MoveRate seconds,
 * toward the player within ChaseDistance and at random otherwise, and spawns into the player's
 * room on arriving next to it. All announcements go to the game UI through SendDialogue.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelData{
    public LevelSaveData SaveData = new LevelSaveData();
    public KeyType[] Doors = new KeyType[] { KeyType.NODOOR, KeyType.NODOOR, KeyType.NODOOR, KeyType.NODOOR };
    public string RoomName;
    public string SceneName;
    public bool Explored;
    public LevelData(string SceneName){
        this.SceneName = SceneName;
    }
}
[Serializable]
public class Map2D{
    public LevelData[,] Map;
    public bool[,] Explored;
    /// <summary>
    /// The first index is x, bounded by width, and the second is y; cells not filled by AddRoom
    /// stay null.
    /// </summary>
    public Map2D(int width, int length){
        Map = new LevelData[width,length];
    }
    public void AddRoom(string SceneName, int x, int y){
        Map[x, y] = new LevelData(SceneName);
    }
}
[Serializable]
public class MapMover {
    public Transform SpawnObject;
    public Transform SpawnEffect;
    public Vector2 Location;
    public float StartTimer;
    [HideInInspector]
    public float StartTime;
    public float MoveRate;
    public float MoveTimer;
    public int Health;
    public int CurrentHealth;
    public int StunHealth;
    public float CurrentStun = 0;
    public bool Stunned;
    public string name;
    public Sprite portrait;
    public string SpawnDialogue;



    public int ChaseDistance = 1;
    /// <summary>
    /// Seconds before a step during which Warn is called every frame.
    /// </summary>
    private float WarningTime = 1f;
    public bool Tracking;
    public bool SpawnAtStart;
    /// <summary>
    /// -1 makes the mover use BossMonster's stun and LevelManager's Monster when it activates; any
    /// other value is passed to SpawnManager.Spawn.
    /// </summary>
    public int index = -1;
    public float StunRecoverSpeed = 2;
    /// <summary>
    /// Each time a line is needed, one entry is picked at random. Random.Range with ints excludes
    /// its upper bound, so every entry can be chosen.
    /// </summary>
    public string[] TrailDialogue = new string[1];
    public string[] LostDialogue = new string[1];
    public string[] WakeUpDialogue = new string[1];
    public string[] ArriveDialogue = new string[1];
    public float TrackingTimer = 0.5f;
    public MapMover(){

    }
    public MapMover(Vector2 StartLocation){
        Location = StartLocation;
    }
    public void Update(){
        // StartTime keeps the largest StartTimer seen; a StartTimer of 10 records 10 before
        // counting down.
        if (StartTimer > StartTime) {
            StartTime = StartTimer;
        }
        if (SpawnAtStart) {
            SendDialogue(SpawnDialogue);
            SpawnAtStart = false;
        }
        // BecomeActive is called only when the countdown crosses zero here. A StartTimer already
        // at zero or below skips it and goes straight to the active branch.
        if (StartTimer > 0){
            StartTimer -= Time.deltaTime;
            if (StartTimer <= 0){
                BecomeActive();
            }
        }
        else if (index == -1 || CurrentHealth > 0){
            if (Vector2.Distance(Location, LevelManager.CurrentMapLocation) <= ChaseDistance && !Tracking) {
                if (TrackingTimer > 0) {
                    TrackingTimer -= Time.deltaTime;
                }
                else {
                    SendDialogue(TrailDialogue[UnityEngine.Random.Range(0, TrailDialogue.Length)]);
                    Tracking = true;
                    TrackingTimer = 0.5f;
                }
            }
            // While stunned the mover does not step, and its stun refills at StunRecoverSpeed per
            // second, so StunHealth 10 at speed 2 takes 5 s from zero. With index -1 the
            // BossMonster values are used instead.
            if (BossMonster.Stunned || Stunned){
                if (index > -1) {
                    CurrentStun += Time.deltaTime * StunRecoverSpeed;
                    if (CurrentStun >= StunHealth) {
                        CurrentStun = StunHealth;
                        Stunned = false;
                        SendDialogue(WakeUpDialogue[UnityEngine.Random.Range(0, WakeUpDialogue.Length)]);
                    }
                }
                else {
                    BossMonster.Stun += Time.deltaTime * StunRecoverSpeed;
                    if (BossMonster.Stun >= BossMonster.MaxStun) {
                        BossMonster.Stun = BossMonster.MaxStun;
                        BossMonster.Stunned = false;
                        SendDialogue(WakeUpDialogue[UnityEngine.Random.Range(0, WakeUpDialogue.Length)]);
                    }
                }
            }
            else if (LevelManager.CurrentMapLocation != Location){
                MoveTimer -= Time.deltaTime;
                if (MoveTimer <= 0) {
                    Move();
                    MoveTimer = MoveRate;
                }
                else if (MoveTimer < WarningTime)
                {
                    Warn(MoveTimer);
                }
            }
            else{
                MoveTimer = MoveRate;
            }
        }
    }
    /// <summary>
    /// Resets the step timer and announces the spawn. If the player already shares the mover's
    /// cell, the mover spawns at the centre and starts tracking; otherwise a release message is
    /// shown. With index -1, LevelManager's Monster supplies the location, start timer and spawn
    /// objects.
    /// </summary>
    public virtual void BecomeActive(){
        MoveTimer = MoveRate;
        SendDialogue(SpawnDialogue);
        if (index != -1) {
            if (LevelManager.CurrentMapLocation == Location && StartTimer <= 0) {
                Tracking = true;
                SpawnManager.instance.Spawn(SpawnObject, SpawnEffect, CARDINALDIRECTIONS.CENTER, index);
            }
            else {
                MessageEffect.instance.DisplayMessage("The Monster Has\nBeen Released");
            }
        }
        else {
            if (LevelManager.CurrentMapLocation == LevelManager.instance.Monster.Location && LevelManager.instance.Monster.StartTimer <= 0) {
                Tracking = true;
                SpawnManager.instance.Spawn(LevelManager.instance.Monster.SpawnObject, LevelManager.instance.Monster.SpawnEffect, CARDINALDIRECTIONS.CENTER, index);
            }
            else {
                MessageEffect.instance.DisplayMessage("The Monster Has\nBeen Released");
            }
        }
    }
    /// <summary>
    /// 0 just after a reset and 1 when a step is due; MoveRate 4 with MoveTimer 1 gives 0.75.
    /// </summary>
    public float GetTimerPercentage(){
        return 1 - (MoveTimer / MoveRate);
    }
    public virtual void Move(){
        Map2D map = LevelManager.Floors[LevelManager.CurrentFloor];
        Vector2 playerLocation = LevelManager.CurrentMapLocation;
        // On whole cells, a distance of 1 or less means orthogonally next to the player, since a
        // diagonal is about 1.41. The mover enters from its own side: with the player's x greater,
        // it comes in from WEST. It then takes the player's cell.
        if (Vector2.Distance(Location,LevelManager.CurrentMapLocation) <= 1){
            SendDialogue(ArriveDialogue[UnityEngine.Random.Range(0,ArriveDialogue.Length)]);
            if (playerLocation.x > Location.x){
                SpawnManager.instance.Spawn(SpawnObject, SpawnEffect, CARDINALDIRECTIONS.WEST, index);
            }
            if (playerLocation.x < Location.x){
                SpawnManager.instance.Spawn(SpawnObject, SpawnEffect, CARDINALDIRECTIONS.EAST, index);
            }
            if (playerLocation.y > Location.y){
                SpawnManager.instance.Spawn(SpawnObject, SpawnEffect, CARDINALDIRECTIONS.NORTH, index);
            }
            if (playerLocation.y < Location.y) {
                SpawnManager.instance.Spawn(SpawnObject, SpawnEffect, CARDINALDIRECTIONS.SOUTH, index);
            }
            Location = LevelManager.CurrentMapLocation;
        }
        else if (Vector2.Distance(Location, LevelManager.CurrentMapLocation) <= ChaseDistance){
            Vector2 dif = Location - playerLocation;
            if (Mathf.Abs(dif.x) > Mathf.Abs(dif.y)){
                if (dif.x > 0){
                    Location.x -= 1;
                }
                else if (dif.x < 0){
                    Location.x += 1;
                }
            }
            else{
                if (dif.y > 0){
                    Location.y -= 1;
                }
                else if (dif.y < 0){
                    Location.y += 1;
                }
            }
        }
        else{
            // At a grid edge the random step is reversed, so the mover stays inside the current
            // floor's bounds.
            switch (UnityEngine.Random.Range(0,4)){
                case 0:
                    if (Location.x < LevelManager.Floors[LevelManager.CurrentFloor].Map.GetLength(0) -1 ){
                        Location.x += 1;
                    }
                    else{
                        Location.x -= 1;
                    }
                    break;
                case 1:
                    if (Location.x > 0){
                        Location.x -= 1;
                    }
                    else{
                        Location.x += 1;
                    }
                    break;
                case 2:
                    if (Location.y < LevelManager.Floors[LevelManager.CurrentFloor].Map.GetLength(1) - 1){
                        Location.y += 1;
                    }
                    else{
                        Location.y -= 1;
                    }
                    break;
                case 3:
                    if (Location.y > 0){
                        Location.y -= 1;
                    }
                    else{
                        Location.y += 1;
                    }
                    break;
            }
            // A step that leaves the chase range ends tracking with a lost line and restarts the
            // 0.5 s tracking delay.
            if (Vector2.Distance(Location, LevelManager.CurrentMapLocation) > ChaseDistance && Tracking){
                SendDialogue(LostDialogue[UnityEngine.Random.Range(0, LostDialogue.Length)]);
                Tracking = false;
                TrackingTimer = 0.5f;
            }

        }
    }
    public void SendDialogue(string text) {
        GameUIController.instance.DisplayDialogue(new DialogueNode(DialogueType.TEXT, name, text, portrait, false).SetPortrait(portrait));
    }
    /// <summary>
    /// Warns only when next to the player, using the same side rules as Move, so the warning points
    /// at the side the mover will enter from.
    /// </summary>
    public virtual void Warn(float time){

        Map2D map = LevelManager.Floors[LevelManager.CurrentFloor];
        Vector2 playerLocation = LevelManager.CurrentMapLocation;
        if (Vector2.Distance(Location, LevelManager.CurrentMapLocation) <= 1){
            if (playerLocation.x > Location.x){
                SpawnManager.instance.Warn(CARDINALDIRECTIONS.WEST, time);
            }
            if (playerLocation.x < Location.x){
                SpawnManager.instance.Warn(CARDINALDIRECTIONS.EAST, time);
            }
            if (playerLocation.y > Location.y){
                SpawnManager.instance.Warn(CARDINALDIRECTIONS.NORTH, time);
            }
            if (playerLocation.y < Location.y){
                SpawnManager.instance.Warn(CARDINALDIRECTIONS.SOUTH, time);
            }
        }
    }
}
