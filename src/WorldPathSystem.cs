/*
 * Moves the player character along a world-map path of numbered points and marks the route with
 * markers placed on the terrain. initData loads the path segments once from the worldPathData
 * resource. A global point index runs through the segments in order, and points with parm 2 or 3
 * mark where each screen begins and ends. moveByPath builds the list of points to visit and starts
 * the first step. The WorldMoveObject calls onMoveEnd after each step, which starts the next step
 * or ends the trip. Start registers the instance, so getInstance returns null until Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldPathSystem : MonoBehaviour{

    public WorldMoveObject mContrlObj;
    /// <summary>
    /// Both callbacks receive the point just reached: the first after every step, the second once
    /// after the last step.
    /// </summary>
    public delegate void onMovePathEnd(pathPointData data);
    public delegate void onMoveAllPathEnd(pathPointData data);

	private static WorldPathSystem mInstance;
	public  WorldPathData[] mPathDatas;

    public  bool mIsEditor=false;
    public  onMoveAllPathEnd mOnMoveAllEndCall;
    public  onMovePathEnd mOnMoveEndCall;
    private List<WorldPathObject> mPathObjects = new List<WorldPathObject>();

    /// <summary>
    /// Points still to visit; the first entry is the step being walked.
    /// </summary>
    private List<pathPointData> mMovePath = new List<pathPointData>();
    public int mCurIndex;
    public int mCurScreenIndex;
    /// <summary>
    /// Global indexes of the first and last point of each screen, in path order. moveByScreenPath
    /// reads them by screen number.
    /// </summary>
    private List<int> mScreenBeginIndexs = new List<int>();
    private List<int> mScreenEndIndexs = new List<int>();
    private int mDirection;
    private bool mIsMoving=false;

	public static  WorldPathSystem getInstance()
	{
		return mInstance;
	}

	void Start()
	{
        mInstance = this;

        if (mContrlObj != null)
        {
            mContrlObj.mOnMoveEndCall = onMoveEnd;
        }
	}
	public void initData()
	{	
		// Data is loaded only once; later calls keep the arrays already read.
		if( mPathDatas == null)
		{
			string createFilepath = Application.dataPath+"/Resources/Data/worldPathData.txt";
			TextAsset asset = ResManager.getData("worldPathData");
			if( asset!=null) 
			{
				EEJson jsonObj = EEJsonCreator.parse(asset.text);
				int count = jsonObj.Count();
				if(count>0)
				{
					mPathDatas = WorldPathData.GetArray(jsonObj);

                    mScreenBeginIndexs.Clear();
                    // locate each screen
                    for (int pr = 0; pr < mPathDatas.Length; pr++)
                    {
                        for (int l = 0; l < mPathDatas[pr].mPoints.Length; l++)
                        {
                            pathPointData data = mPathDatas[pr].mPoints[l];
                            if (data.parm == 2)
                            {
                                mScreenBeginIndexs.Add(data.index);
                            }
                            if (data.parm == 3)
                            {
                                mScreenEndIndexs.Add(data.index);
                            }
                        }
                    }
				}
			}
		}
	}
    public void initInWorld()
    {
        mPathObjects.Clear();
        mIsMoving = false;
        initData();
        if (GameData.role!=null){
         
            // The point and screen saved on the role decide where the player is created.
            mCurIndex = GameData.role.worldPointIndex;
            mCurScreenIndex=  GameData.role.worldScreenIndex;
            mContrlObj = createPlayer(GameData.role.xb,mCurIndex);
        }
    }

    public WorldMoveObject createPlayer(int sex, int posIndex)
    {
        // sex 1 loads the Men prefab; any other value loads Women.
        string pole = (sex==1 ? "Men" : "Women");
        GameObject lRole =  Instantiate(Resources.Load("RoleObject/" + pole)) as GameObject;
        if (lRole)
        {
            WorldMoveObject m = lRole.AddComponent<WorldMoveObject>();
            if (m)
            {
                m.mJumpPower = 12;
                m.mMoveSpeed = 12;
                m.mTurnTime = 0.25f;
 
                mContrlObj = m;
                mContrlObj.mOnMoveEndCall = onMoveEnd;
            }

            // The position is set from the path only when a role exists; otherwise the prefab
            // keeps its own position.
            if (GameData.role != null)
            {
                lRole.transform.position = getIndexPos(posIndex);
                lRole.transform.localRotation = Quaternion.Euler(0, -90, 0);
                lRole.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }

            // Only the first BoxCollider found on the object or its children is removed.
            BoxCollider boxCol = lRole.GetComponentInChildren<BoxCollider>();
            if (boxCol)
            {
                Destroy(boxCol);
            }
            return m;
        }
        return null;
	}
     
    /// <summary>
    /// Builds the list of points from the one after from through to, inclusive, stepping toward to.
    /// For example, from 5 to 2 gives 4, 3, 2. If from equals to, the list stays empty.
    /// </summary>
    public void createPath(int from ,int to)
    {
        mMovePath.Clear();
        clearModels();

        // Equal from and to give -1. getNextScreenIndex also adds this stored direction.
        mDirection =  to - from > 0 ? 1 : -1;
        for (int i = from + mDirection; i != to + mDirection; i += mDirection)
        {
            pathPointData l = getPathPoint(i) ;
            mMovePath.Add(l);
            // Markers are skipped in editor mode, so mPathObjects then stays empty.
            if (!mIsEditor)
            {
                mPathObjects.Add(createModel(l));
            }
        }
    }

    /// <summary>
    /// Maps a global index to a segment by subtracting segment lengths. Example: with segment
    /// lengths 4 and 6, index 7 is not below 4, so 3 remains, which falls in the second segment. An
    /// index past the end gives null.
    /// </summary>
    public pathPointData getPathPoint(int index)
    {
        int temIndex = index;
        for (int i = 0; i < mPathDatas.Length; i++)
        {
            if (temIndex >= mPathDatas[i].mPoints.Length)
            {
                temIndex -= mPathDatas[i].mPoints.Length;
            }
            else
            {
                return mPathDatas[i].mPoints[temIndex];
            }
        }
        return null;
    }

    public void moveByPath(int from , int to)
    {
        createPath(from, to);
        if (mMovePath.Count == 0)
        {
            return;
        }
        if (mContrlObj != null)
        {
            pathPointData cur = getPathPoint(mCurIndex);
            pathPointData dest = mMovePath[0];
            // A step is a jump only when both the current point and the next one have parm 1.
            if (isJump(cur, dest))
            {
                mContrlObj.jumpTo(mMovePath[0].x, mMovePath[0].z);
            }
            else
            {
                mContrlObj.moveTo(mMovePath[0].x, mMovePath[0].z);
            }
        }

        // This is set even when there is no controlled object to start the step.
        mIsMoving = true;
    }
    public void moveByPath(int to)
    {
        moveByPath(mCurIndex, to);
    }

    public void moveByScreenPath(int curScreenIndex , int toScreenIndex, int to)
    {
        // Within one screen this is a plain walk. Across screens the player is first placed at the
        // target screen's first point when moving forward, or at its last point when moving back,
        // and walks from there. Example: screen 1 to 3 places the player at mScreenBeginIndexs[3].
        // Without a controlled object nothing happens.
        if (curScreenIndex == toScreenIndex)
        {
            moveByPath(to);
        }
        else
        {
            mDirection = toScreenIndex - curScreenIndex > 0 ? 1 : -1;
            if(mContrlObj!=null)
            {
                int setIndex = mDirection == 1 ? mScreenBeginIndexs[toScreenIndex] : mScreenEndIndexs[toScreenIndex];
                mContrlObj.transform.position = getIndexPos(setIndex);
                mCurIndex = setIndex;
                mCurScreenIndex =toScreenIndex;
                moveByPath(to);
            }

        }
    }

	//return 1 end ,0 next 
    public bool onMoveEnd()
    {
        // mMovePath[0] is the point just reached, so it becomes the current index before the
        // callbacks run.
        mCurIndex = mMovePath[0].index;
        if(mOnMoveEndCall!=null)
        {
            mOnMoveEndCall(mMovePath[0]);
        }
        bool res = false;
        // If points remain, the next step goes from the reached point to mMovePath[1]. Otherwise
        // the trip ends, and the all-done callback gets the final point.
        if (mMovePath.Count > 1)
        {
            if (mContrlObj != null)
            {
                pathPointData cur = mMovePath[0];
                pathPointData dest = mMovePath[1];
                if (isJump(cur, dest))
                {
                    mContrlObj.jumpTo(mMovePath[1].x, mMovePath[1].z);
                }
                else
                {
                    mContrlObj.moveTo(mMovePath[1].x, mMovePath[1].z);
                }
            }

            res = false;
        }
        else
        {
            mIsMoving = false;
            if (mOnMoveAllEndCall != null)
            {
                mOnMoveAllEndCall(mMovePath[0]);
            }
            mContrlObj.stopMove();
            res = true;

        }

        // The finished step's marker and path entry are removed last, so the callbacks above still
        // see the reached point at index 0.
        if (mPathObjects.Count > 0)
        {
            Destroy(mPathObjects[0].gameObject);
            mPathObjects.RemoveAt(0);
        }

        if (mMovePath.Count > 0)
        {
            mMovePath.RemoveAt(0);
        }
       
        return res;
    }

    public void moveTo(Vector3 dest)
    {

    }

    public void addPaths(WorldPathData data)
    {

    }

    public void addPaths(List<WorldPathObject> data)
    {
        if(data.Count<=0)
        {
            return;
        }
        WorldPathData lPathData = new WorldPathData();
        lPathData.mPoints = new pathPointData[data.Count];
    }

    private WorldPathObject createModel(pathPointData data)
    {
        
        GameObject lObj =  Instantiate(Resources.Load("Tools/worldPathObject")) as GameObject;
        if( lObj )
        {
           Vector3 lpos =  new Vector3(data.x,0,data.z);
           // Markers sit 0.5 above the active terrain's height at the point; getIndexPos uses the
           // same height rule.
           lpos.y = Terrain.activeTerrain.SampleHeight(lpos)+0.5f;
           lObj.transform.position = lpos;
           return lObj.GetComponent<WorldPathObject>();
        }
        return null;
    }
    /// <summary>
    /// Destroys the marker objects as well as clearing the list entries.
    /// </summary>
    private void clearModels()
    {
        foreach (WorldPathObject po in mPathObjects)
        {
            Destroy(po.gameObject);
        }
        mPathObjects.Clear();
    }
    public Vector3 getIndexPos(int index)
    {
        pathPointData l_setIndexData = getPathPoint(index);
        Vector3 lpos = new Vector3(l_setIndexData.x, 0, l_setIndexData.z);
        lpos.y = Terrain.activeTerrain.SampleHeight(lpos) + 0.5f;
        return lpos;
    }

    private bool isJump(pathPointData cur,pathPointData dest)
    {
        return cur.parm == 1 && dest.parm == 1;
    }

    public int getNextScreenIndex()
    {
        // The result is clamped to the range 0 to 8. Example: screen 8 moving forward gives 9,
        // which is returned as 8.
        int nextScreenIndex =  mCurScreenIndex + mDirection;
        if(nextScreenIndex<0)
        {
            return 0;
        }else if(nextScreenIndex>8)
        {
            return 8;
        }
        return nextScreenIndex;
    }
    public int getDirection()
    {
        return mDirection;
    }

    public bool getIsMoving()
    {
        return mIsMoving;
    }
}
