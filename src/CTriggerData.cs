/*
 * Holds one trigger's index, grid position, time in milliseconds and event. The controller and the
 * derived properties are marked XmlIgnore, so only the four public fields serialize. Setting Grid
 * recomputes the time through the track info of the registered track loader system.
 */
using System;
using UnityEngine;

    public class CTriggerData
    {
		public int mIdx;
		public int mGrid;
		public int mTick;
		public ETriggerEvent mTriggerEvent;

		[System.Xml.Serialization.XmlIgnoreAttribute]
		public CTriggerCtrl mCtrl;

		[System.Xml.Serialization.XmlIgnoreAttribute]
        public CTrackInfo TrackInfo
        {
            get
            {
                var trackdata_loader = CGameRoot.GetGameSystem<CTrackDataLoader>();
                if (null == trackdata_loader)
                {
                    throw new System.Exception();
                }
                return trackdata_loader.TrackInfo;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public float Time
        {
            // mTick counts milliseconds, so a tick of 1500 reads as 1.5 seconds. The setter
            // truncates, so 1.2345 stores 1234.
            get { return mTick / 1000f; }
            set { mTick = (int)(value * 1000);}
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public virtual int Grid
        {
            get { return mGrid; }
            set 
            { 
                mGrid = value;
                Time = TrackInfo.GetTimeFromGrid(value);
            }
        }

		public CTriggerData(){}
    };
