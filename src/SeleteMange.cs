/*
 * Drives a selection screen where clicking one of the listed heroes moves the view toward it and
 * going back reverses the move. The hero's index in selectHeros picks the behaviour, and iTween
 * moves objects over cameraSpeed seconds. Timed Invoke calls clear the flags afterwards. While
 * isMove is set, LateUpdate pins this object to fo1, or to fo1D when d is set.
 */
using System;
using UnityEngine;

public class SeleteMange : MonoBehaviour
	
{

	public SmoothFollow fo;
	public Transform fo1;
	public SmoothFollow foD;
	public Transform fo1D;
	public SendSelectHero send;
	public GameObject panleName;
	public GameObject panle1;
	public GameObject myCamera;
	public SelectHero hero;
	public Transform cameraLcaol;
	public SelectHero[] selectHeros;
	public bool mo;
	public bool isMove;
	public Transform BackPo;
	public Vector3 befor;
	public bool d;
	
	public float cameraSpeed = 1f;
	public bool isSelete=true;
	
	void Start()
	{
		befor = cameraLcaol.position;
	}


	void Update()
	{
		transform.LookAt(cameraLcaol);
	}
	/// <summary>
	/// 显示ui</summary>
	/// <param name="selectHero">Select hero.</param>
	public void ShowUI(SelectHero selectHero)
	{
		hero = selectHero;
		panle1.SetActive(true);
		send.SHero = selectHero;
	}

	/// <summary>
	/// 进入商店,安珏,卡牌
	/// </summary>
	/// <param name="selectHero">Select hero.</param>
	public void OnClick(SelectHero selectHero)
	{
		if (isSelete)
		{
			int num = 0;
			// The last matching index wins, and a hero not in the array is treated as index 0.
			for(int i=0;i<selectHeros.Length;i++)
			{
				if (selectHero.Equals(selectHeros[i]))
				{
					num = i;
				}
			}
			Vector3 temtSelectHeroPo = selectHero.transform.position;

			switch (num)
			{
				// Indexes 0 and 2 raise the target 5.281652 above the hero, move cameraLcaol there
				// and follow the hero through fo or foD. Index 2 also sets d so LateUpdate uses
				// fo1D.
				case 0:
					temtSelectHeroPo.y+=5.281652f;
					selectHero.StarRund();

					//--------------
					//移动摄像机
					iTween.MoveTo(cameraLcaol.gameObject,temtSelectHeroPo,cameraSpeed);

					//------------				
					Invoke("MoveStop",cameraSpeed);
					isMove = true;
					fo.target = selectHero.po;
					break;
				// Index 1 moves this object itself to BackPo instead of cameraLcaol.
				case 1:
					Debug.Log("dsfdgfd");
					selectHero.StarMoveJump();
					
					iTween.MoveTo(gameObject,BackPo.position,cameraSpeed);

					break;
				case 2:
					d = true;
					temtSelectHeroPo.y+= 5.281652f;
					selectHero.StarRund();

					//--------------
					//移动摄像机

					iTween.MoveTo(cameraLcaol.gameObject,temtSelectHeroPo,cameraSpeed);

					//------------				
					Invoke("MoveStop",cameraSpeed);
					isMove = true;
					foD.target = selectHero.po;
					break;
				default:
					break;
			}
			// Blocks further clicks until BackOver runs.
			isSelete = false;
			panleName.SetActive(false);
		}
	}

	public void MoveStop()
	{
		isMove = false;
	}
	/// <summary>
	/// 从商店,安珏,卡牌返回
	/// </summary>
	/// <param name="selectHero">Select hero.</param>
	public void OnBack(SelectHero selectHero)
	{
		
		int num = 0;
		for (int i = 0; i < selectHeros.Length; i++)
		{
			if (selectHero.Equals(selectHeros[i]))
			{
				num = i;
			}
		}

		switch (num)
		{
			case 0:
				selectHero.BackRund();
				fo.target = selectHero.po;
				isMove = true;
				
				//--------
				//移动摄像机

				iTween.MoveTo(cameraLcaol.gameObject,befor,cameraSpeed);

				//---------
				break;
			case 1:
				iTween.MoveTo(gameObject,fo1.position,cameraSpeed);


				break;
			case 2:
				selectHero.BackRund();
				foD.target = selectHero.po;
				isMove = true;
				
				//--------
				//移动摄像机
				iTween.MoveTo(cameraLcaol.gameObject,befor,cameraSpeed);
				//---------
				break;
			default:
				break;
		}
		// Runs for every index, restoring clicks and the name panel after cameraSpeed seconds.
		Invoke("BackOver",cameraSpeed);
	}


	public void BackOver()
	{
		isSelete = true;
		isMove = false;
		d = false;
		panleName.SetActive(true);
	}

	private void LateUpdate()
	{
		if (isMove)
		{
			if (!d)
			{
				transform.position = fo1.position;
			}
			else
			{
				transform.position = fo1D.position;
			}
		}
	}

	public void GoBack()
	{
		panle1.SetActive(false);
		// hero is only set by ShowUI, so GoBack needs a prior ShowUI.
		hero.JumpBack();
	}

}
