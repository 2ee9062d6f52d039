/*
 * Holds one generated question: its operation type, value ranges, target result and the list of
 * numbers to pick from, and checks whether two picked numbers reach the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level {
	
	public int name;
	
	public int count;

	public int qcount;
	
	public int rmin;
	
	public int rmax;
	
	public int type;
	
	public int pmin;
	
	public int pmax;
	
	public int time;
	
	public int qindex;

	public int result;
	public int point;
	

	//运算数列
	public List<int> numList = new List<int>();
	
	public bool valid(int num1, int num2){
		bool back = false;
		if(type == 1){
			if(result == num1 + num2){
				back = true;
			}	
		}else if(type == 2){
			if(result == num1 - num2){
				back = true;
			}else if(result == num2 - num1){
				back = true;
			}
		}else if(type == 3){
			if(result == num1 * num2){
				back = true;
			}
		}else if(type == 4){
			if(num1 % num2 == 0 && result == num1 / num2){
				back = true;
			}else if(num2 % num1 == 0 && result == num2 / num1){
				back = true;
			}
		}
	return back;
	}
}
