/*
 * Drives a truck that crosses the screen in three phases switched by stateAnim: a Jump_out entry,
 * a Collect_Ride pass bouncing between x ±4.8, and a Jump_in exit that resets state and calls
 * IManager.StopTurbo. After the exit it returns to phase 0, so the cycle repeats while the object
 * stays active. getLine sets the orientation every frame, which mirrors the scale and chooses the
 * entry side. Every 0.25 s ClearMoney gives bills in a y band a collider and a gravity-free
 * Rigidbody2D, so they can take part in trigger contacts that OnTriggerEnter2D answers with
 * DestroyBill.
 */
using UnityEngine;

namespace GAF.Core
{
    public class Truck : MonoBehaviour
    {
        private int stateAnim;
        private GAFMovieClip _movieClip;
        /// <summary>
        /// Recomputed from getLine every frame: 3 or more gives 1, less gives -1. Changing getLine
        /// mid-cycle therefore switches scale and movement logic at once.
        /// </summary>
        private int orient = 1; // 1 - на против Player, -1 - по Player
        /// <summary>
        /// scale1 is used for the jump sequences and scale2 for riding; the sign of x picks which
        /// way the sprite faces.
        /// </summary>
        private float scale1 = 0.009f;
        private float scale2 = 0.007f;
        public int line; // начальная позиция грузовика
        public int getLine; // линия игрока
        private float step = 0.8f; // ширина позиции
        /// <summary>
        /// With orient 1 this is the real x direction (-1 is left). With orient -1 the Translate
        /// sign is inverted, so -1 moves right and 1 moves left.
        /// </summary>
        private int vectTruck = -1;
        GameObject player;
        private IManager _iManager;
        private float tmr01;
        private int turn; // кол-во переходов с линии на линию
        /// <summary>
        /// Applied per frame without Time.deltaTime. For example, speed 0.1 moves step × speed =
        /// 0.08 units each frame, so travel speed depends on frame rate.
        /// </summary>
        public float speed;
        private int _counterMoney;

        // Use this for initialization
        void Start()
        {
            _iManager = GameObject.FindWithTag("MainCamera").GetComponent<IManager>();
            _movieClip = gameObject.GetComponent<GAFMovieClip>();
            player = GameObject.FindWithTag("Player");
        }

        // Update is called once per frame
        void Update()
        {
            // Looked up and triggered every frame, so Quake2 stays re-armed for as long as the
            // truck is active.
            GameObject.FindWithTag("MainCamera").GetComponent<Animator>().SetTrigger("Quake2");
            if (getLine >= 3)
            {
                orient = 1;
            }
            if (getLine < 3)
            {
                orient = -1;
            }

            // ClearMoney runs about four times a second instead of every frame.
            tmr01 += 1 * Time.deltaTime;
            if (tmr01 > 0.25f)
            {
                ClearMoney();
                tmr01 = 0;
            }

            // ------------ анимация въезда грузовика ----------------------
            if (stateAnim == 0)
            {
                if (orient == 1) { transform.localScale = new Vector3(scale1, scale1, 1f); }
                if (orient == -1) { transform.localScale = new Vector3(-1f * scale1, scale1, 1f); }
                if (_movieClip.currentSequence.name != "Jump_out")
                {
                    _movieClip.setSequence("Jump_out", true);
                }
                if (_movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame && _movieClip.currentSequence.name == "Jump_out")
                {
                    if (orient == 1)

                    {
                        transform.position = new Vector3(3.2f, -2.2f, transform.position.z);
                        line += 4;
                    }
                    if (orient == -1)
                    {
                        transform.position = new Vector3(-3.2f, -2.2f, transform.position.z);
                        line -= 4;
                    }
                    _movieClip.setSequence("Collect_Ride", true);
                    if (orient == 1) { transform.localScale = new Vector3(scale2, scale2, 1f); }
                    if (orient == -1) { transform.localScale = new Vector3(-1f * scale2, scale2, 1f); }
                    // Keeps the riding height fixed at -2.2 whatever the landing step left.
                    transform.position = new Vector3(transform.position.x, -2.2f, transform.position.z);
                    stateAnim = 1;
                }
            }

            // ------------ анимация движения ---------------------
            if (stateAnim == 1)
            {
                if (_movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame && _movieClip.currentSequence.name == "Collect_Ride")
                {
                    _movieClip.setSequence("Collect_Ride", true);
                }
                if (orient == 1)
                {
                    transform.Translate(step * speed * vectTruck, 0f, 0f);
                }
                if (orient == -1)
                {
                    if (vectTruck == 1)
                    {
                        transform.Translate(-1 * step * speed, 0f, 0f);
                    }
                    if (vectTruck == -1)
                    {
                        transform.Translate(step * speed, 0f, 0f);
                    }
                }

                // Passing x -4.8 or 4.8 counts a turn and sets line to that edge, 0 on the left
                // and 6 on the right. With orient -1 the inverted sign means vectTruck -1 at the
                // left edge drives right and 1 at the right edge drives left.
                if (transform.position.x < -4.8)
                {
                    if (orient == 1)
                    {
                        transform.localScale = new Vector3(-1f * scale2, scale2, 1f);
                        vectTruck = 1;
                        turn++;
                        line = 0;
                    }
                    if (orient == -1)
                    {
                        transform.localScale = new Vector3(-1f * scale2, scale2, 1f);
                        vectTruck = -1;
                        turn++;
                        line = 0;
                    }
                }
                if (transform.position.x > 4.8)
                {
                    if (orient == 1)
                    {
                        transform.localScale = new Vector3(scale2, scale2, 1f);
                        vectTruck = -1;
                        turn++;
                        line = 6;
                    }
                    if (orient == -1)
                    {
                        transform.localScale = new Vector3(scale2, scale2, 1f);
                        vectTruck = 1;
                        turn++;
                        line = 6;
                    }
                }
                if (turn == 3)
                {
                    vectTruck = 1;
                    stateAnim = 2;
                    _movieClip.setSequence("Jump_in", true);
                    if (orient == 1) { transform.localScale = new Vector3(scale1, scale1, scale1); }
                    if (orient == -1) { transform.localScale = new Vector3(-1f * scale1, scale1, scale1); }
                    if (line == 0) { transform.position = new Vector3(2.4f, -2.0f, transform.position.z); }
                    if (line == 6) { transform.position = new Vector3(-2.4f, -2.0f, transform.position.z); }
                }
            }

            // ------------- анимация выезда грузовика -------------
            if (stateAnim == 2 && _movieClip.currentFrameNumber == _movieClip.currentSequence.endFrame && _movieClip.currentSequence.name == "Jump_in")
            {
                // After Jump_in, line is set to 6 for orient 1 or 0 for orient -1, and counters
                // and direction reset. stateAnim 0 starts a new Jump_out on the next frame.
                if (orient == 1) { line = 6; }
                if (orient == -1) { line = 0; }
                _counterMoney = 0;
                turn = 0;
                stateAnim = 0;
                vectTruck = -1;
                _iManager.StopTurbo();
            }
        }

        /// <summary>
        /// Only Kupyra-tagged colliders are handled, and they are expected to carry a Bill
        /// component.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D coll)
        {
            if(coll.tag == "Kupyra")
            {
                coll.GetComponent<Bill>().DestroyBill();
            }
        }

        /// <summary>
        /// Picks every bill with y strictly between -2.5 and -1.1, whatever its x: the outer -3 to
        /// -1.1 test and the inner -2.5 to 0 test overlap only there. For example, y -2.0 qualifies
        /// and -2.7 does not. Both vectTruck branches add a missing BoxCollider2D and a
        /// zero-gravity Rigidbody2D so the bill does not fall. _counterMoney is zeroed at the end,
        /// so no count is kept between calls.
        /// </summary>
        private void ClearMoney()
        {
            GameObject[] money = GameObject.FindGameObjectsWithTag("Kupyra");

            float posTruckX = gameObject.transform.position.x;
            float posTruckY = gameObject.transform.position.y;

            foreach (GameObject bill in money)
            {
                float posX = bill.transform.position.x;
                float posY = bill.transform.position.y;

                if (posY < -1.1f && posY > -3f)
                {
                    if (vectTruck == -1 && posY > -2.5f && posY < 0f)
                    {
                        if (bill.GetComponent<BoxCollider2D>() == null)
                        {
                            bill.AddComponent<BoxCollider2D>();
                        }
                        if (bill.GetComponent<Rigidbody2D>() == null)
                        {
                            bill.AddComponent<Rigidbody2D>();
                            bill.GetComponent<Rigidbody2D>().gravityScale = 0f;
                        }
                        _counterMoney++;
                    }
                    if (vectTruck == 1 && posY > -2.5f && posY < 0f)
                    {
                        if (bill.GetComponent<BoxCollider2D>() == null)
                        {
                            bill.AddComponent<BoxCollider2D>();
                        }
                        if (bill.GetComponent<Rigidbody2D>() == null)
                        {
                            bill.AddComponent<Rigidbody2D>();
                            bill.GetComponent<Rigidbody2D>().gravityScale = 0f;
                        }
                        _counterMoney++;
                    }
                }
            }
            _counterMoney = 0;
        }
    }
}
