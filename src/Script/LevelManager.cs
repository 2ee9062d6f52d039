/*
 * Builds math questions and steps between them. getLevel turns the level number into a difficulty
 * tier, draws one pair of numbers that reaches a random result and pads the list with random
 * numbers; getNext and getFront call it again for the neighbouring question or level. Mode 3
 * rotates the operation type between levels.
 */
using UnityEngine;

public class LevelManager {

	public LevelManager(){

	}

	/// <summary>
	/// 根据关卡、题号、运算类型生成关卡
	/// </summary>
	public static Level getLevel(int name, int qindex, int type, int mode){
		Level level = new Level();
		level.name = name;
		level.qcount = 5;
		level.time = 25;
		level.type = type;
		level.qindex = qindex;
		if(level.name <= 10){
			level.point = 10 * level.name;
		}else{
			level.point = 200;
		}

		//每四关提升一次难度
		name = name / 4;
		if(name == 0){
			name = 1;
		}
		Debug.Log("real Name:" + name);

		// Tiers 1–3, 4–6 and 7–10 widen the range; beyond tier 10 addition and subtraction reach
		// 50, multiplication and division 15.
		if(type == 1){
			level.rmin = 2;
			if(name <= 10){
				if(name >= 1 && name <= 3){
					level.rmax = 9;
				}else if(name >= 4 && name <= 6){
					level.rmax = 19;
				}else if(name >= 7 && name <= 10){
					level.rmax = 29;
				}
			}else{
				level.rmax = 50;
			}
			level.pmin = 1;
			level.pmax = level.rmax;
		}else if(type == 2){
			level.rmin = 1;
			if(name <= 10){
				if(name >= 1 && name <= 3){
					level.rmax = 8;
				}else if(name >= 4 && name <= 6){
					level.rmax = 18;
				}else if(name >= 7 && name <= 10){
					level.rmax = 28;
				}
			}else{
				level.rmax = 50;
			}
			level.pmin = 1;
			level.pmax = level.rmax;
		}else if(type == 3){
			level.rmin = 1;
			if(name <= 10){
				if(name >= 1 && name <= 3){
					level.rmax = 9;
				}else if(name >= 4 && name <= 6){
					level.rmax = 19;
				}else if(name >= 7 && name <= 10){
					level.rmax = 29;
				}
			}else{
				level.rmax = 15;
			}
			level.pmin = 1;
			level.pmax = level.rmax;
		}else if(type == 4){
			level.rmin = 1;
			if(name <= 10){
				if(name >= 1 && name <= 3){
					level.rmax = 9;
				}else if(name >= 4 && name <= 6){
					level.rmax = 19;
				}else if(name >= 7 && name <= 10){
					level.rmax = 29;
				}
			}else{
				level.rmax = 15;
			}
			level.pmin = 1;
			level.pmax = level.rmax;
		}

		//数字个数
		if(name == 1){
			level.count = 3;
		}else if(name == 2 || name == 3){
			level.count = 5;
		}else if(name >= 4 && name <= 7){
			level.count = 7;
		}else if(name >= 8){
			level.count = 9;
		}

		//先生成一组正确答案
		if(level.type == 1){
			// first runs from 1 to result-1 because Random.Range excludes its int upper bound;
			// result 7 may give 3 and 4.
			level.result = Random.Range(level.rmin, level.rmax + 1);
			int first = Random.Range(1, level.result);
			int second = level.result - first;
			level.numList.Add(first);
			level.numList.Add(second);
		}else if(level.type == 2){
			level.result = Random.Range(level.rmin, level.rmax + 1);
			// The minuend runs from result+1 to rmax+1, so the subtrahend is at least 1; result 5
			// with rmax 8 gives a minuend of 6 to 9.
			int minuend = Random.Range(level.result + 1, level.rmax + 2);
			int subtrahend = minuend - level.result;
			level.numList.Add(minuend);
			level.numList.Add(subtrahend);
		}else if(level.type == 3){
			level.result = Random.Range(level.rmin, level.rmax + 1);
			int factor1 = 1;
			int factor2 = level.result;
			// Takes the smallest factor from 2 up; result 12 gives 2 and 6, while a prime or 1
			// stays as 1 and itself.
			for(int i = 2; i < level.result; i++){
				if(level.result % i == 0){
					factor1 = i;
					factor2 = level.result / factor1;
					break;
				}
			}
			level.numList.Add(factor1);
			level.numList.Add(factor2);
		}else if(level.type == 4){
			level.result = Random.Range(level.rmin, level.rmax + 1);
			int dividend = 1;
			int divisor = level.result;
			// Uses the first multiple of result below pmax as dividend: result 3 gives 3 and 1;
			// with none found the pair stays 1 and result.
			for(int i = 2; i < level.pmax; i++){
				if(i % level.result == 0){
					dividend = i;
					divisor = dividend / level.result;
					break;
				}
			}
			level.numList.Add(dividend);
			level.numList.Add(divisor);
		}

		//补充其余随机数字
		for(int i = 0; i < level.count - 2; i++){
			int num = Random.Range(level.pmin, level.pmax + 1);
			level.numList.Add(num);
		}
		return level;
	}

	/// <summary>
	/// 获取上一关
	/// </summary>
	public static Level getFront(Level level, int mode){
		Level back = null;
		if(level.name == 1){
			back = getLevel(level.name, 1, level.type, mode);
		}else{
			int type = level.type;
			// In mode 3 the previous level uses the type before this one, undoing the forward
			// rotation in getNext.
			if(mode == 3){
				if(type == 1){
					type = 4;
				}else if(type == 2){
					type = 1;
				}else if(type == 3){
					type = 2;
				}else if(type == 4){
					type = 3;
				}
			}
			back = getLevel(level.name - 1, 1, type, mode);
		}
		return back;
	}

	/// <summary>
	/// 获取下一题
	/// </summary>
	public static Level getNext(Level level, int mode){
		Level back = null;
		if(mode == 1 || mode == 2){
			// qcount is 5, so after question 5 the next level starts at question 1.
			if(level.qindex == level.qcount){
				back = getLevel(level.name + 1, 1, level.type, mode);
			}else{
				back = getLevel(level.name, level.qindex + 1, level.type, mode);
			}
		}else{
			int type = level.type;
			if(level.qindex == level.qcount){
				if(type == 1){
					type = 2;
				}else if(type == 2){
					type = 3;
				}else if(type == 3){
					type = 4;
				}else if(type == 4){
					type = 1;
				}
				back = getLevel(level.name + 1, 1, type, mode);
			}else{
				back = getLevel(level.name, level.qindex + 1, type, mode);
			}
		}
		return back;
	}
}
