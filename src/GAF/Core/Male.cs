using UnityEngine;

namespace GAF.Core
{
    public class Male : MonoBehaviour
    {
        /// <summary>
        /// Ride direction along x: -1 moves left, 1 moves right. It flips at x ±5.4 together with
        /// the sprite's x scale.
        /// </summary>
        private int vectTruck = -1;
        private float step = 0.8f;
        [SerializeField]
        private GameObject truck;
        private GAFMovieClip _movieTruck;
        private int turnTruck;
        private float speedTruck = 100f;

        private int score;
        private IManager _iManager;
        private int stateAnim;
        public bool _bonusTruck;
        private int line;
        private int getLine;
        private Mechanic _mechanic;
        /// <summary>
        /// Seconds accumulated during the ride. Each time it passes 0.5 it resets and turnTruck
        /// gains one.
        /// </summary>
        private float tmr01;

        // Use this for initialization
        void Start()
        {
            // Replaces the field's initial 100, so the ride moves the truck 1 world unit per
            // second.
            speedTruck = 1f;
            truck.SetActive(false);
            _iManager = GameObject.FindWithTag("MainCamera").GetComponent<IManager>();
            _movieTruck = truck.GetComponent<GAFMovieClip>();
            _mechanic = GetComponent<Mechanic>();
        }

        // Update is called once per frame
        void Update()
        {
            line = _mechanic.line;
            score = _iManager.score;

            // Checked every frame, but _bonusTruck latches after the first pass. getLine snapshots
            // the Mechanic line so the branch taken stays fixed for the whole ride.
            if (score > 500 && !_bonusTruck)
            {

                truck.SetActive(true);
                _iManager.bonusMode = true;
                // Zero scale hides the character without deactivating it, so this Update keeps
                // running and can drive the truck.
                transform.localScale = new Vector3(0, 0, 0);
                truck.transform.position = this.transform.position;
                truck.transform.position = new Vector3(truck.transform.position.x, -2.2f, truck.transform.position.z);
                _mechanic.enabled = false;
                getLine = line;
                _bonusTruck = true;
            }



            if (truck.activeSelf)
            {
                if (getLine >= 3)
                {
                    if (stateAnim == 0)
                    {
                        // setSequence goes back to the first frame, so Jump_out is set only once;
                        // the end-frame test then moves the state machine on.
                        if (_movieTruck.currentSequence.name != "Jump_out")
                        {
                            _movieTruck.setSequence("Jump_out", true);
                        }
                        if (_movieTruck.currentFrameNumber == _movieTruck.currentSequence.endFrame)
                        {
                            // Jump_out has finished: the truck jumps to the right edge, which
                            // matches vectTruck -1 so it starts driving left.
                            truck.transform.position = new Vector3(5.4f, -2.2f, 0);
                            _movieTruck.setSequence("Collect_Ride", true);
                            stateAnim = 1;
                        }
                    }

                    if (stateAnim == 1)
                    {
                        tmr01 += 1 * Time.deltaTime;
                        if (tmr01 > 0.5f)
                        {
                            tmr01 = 0;
                            turnTruck++;
                        }
                        truck.transform.Translate(speedTruck * vectTruck * Time.deltaTime, 0, 0);
                        // Restarting Collect_Ride at its last frame makes it loop for the whole
                        // ride.
                        if (_movieTruck.currentFrameNumber == _movieTruck.currentSequence.endFrame && _movieTruck.currentSequence.name == "Collect_Ride")
                        {
                            _movieTruck.setSequence("Collect_Ride", true);
                        }
                        // At either edge the direction reverses; a negative x scale mirrors the
                        // sprite to face right.
                        if (truck.transform.position.x < -5.4)
                        {
                            truck.transform.localScale = new Vector3(-0.007f, 0.007f, 0.007f);
                            vectTruck = 1;
                        }
                        if (truck.transform.position.x > 5.4)
                        {
                            truck.transform.localScale = new Vector3(0.007f, 0.007f, 0.007f);
                            vectTruck = -1;
                        }
                        // turnTruck rises by one per tick of just over 0.5 s, so 48 is reached
                        // after roughly 24 s. The character is moved to x -3.2 now, still at zero
                        // scale, ready to be shown when Jump_in ends.
                        if(turnTruck == 48)
                        {
                            _movieTruck.setSequence("Jump_in", true);
                            stateAnim = 2;
                            transform.position = new Vector3(-3.2f, -2.2f, 0);
                        }
                    }

                    if (stateAnim == 2)
                    {
                        // When Jump_in ends, the character's scale is restored to 0.009, counters
                        // and direction return to their starting values, Mechanic resumes and the
                        // truck is deactivated.
                        if (_movieTruck.currentFrameNumber == _movieTruck.currentSequence.endFrame)
                        {
                            truck.transform.Translate(4 * step, 0f, 0f);
                            transform.localScale = new Vector3(0.009f, 0.009f, 0.009f);
                            turnTruck = 0;
                            stateAnim = 0;
                            vectTruck = -1;
                            _mechanic.enabled = true;
                            truck.SetActive(false);
                        }
                    }
                }

                if (getLine < 3)
                {

                }
            }


        }

        /// <summary>
        /// Tests bills tagged Kupyra below y -0.75 for lying 2 to 3 units ahead of the truck in its
        /// direction of travel. For example, with the truck at x 1 moving left, a bill at x -1.5
        /// falls inside (-2, -1).
        /// </summary>
        private void ClearMoney()
        {
            GameObject[] money = GameObject.FindGameObjectsWithTag("Kupyra");

            float posTruckX = truck.transform.position.x;
            float posTruckY = truck.transform.position.y;

            foreach (GameObject bill in money)
            {
                float posX = bill.transform.position.x;
                float posY = bill.transform.position.y;

                if (posY < -0.75f)
                {
                    if (vectTruck == -1 && posX > posTruckX - 3 && posX < posTruckX - 2)
                    {

                    }
                    if (vectTruck == 1 && posX > posTruckX + 2 && posX < posTruckX + 3)
                    {

                    }
                }
            }
        }
    }
}
