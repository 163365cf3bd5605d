using UnityEngine;
using System.Collections.Generic;

/**
 * Создаёт класс, выполняющий серию задач. Предполагается использование через вызов метода
 *  void Update() { 
 *      if (processor.firstPass()) {
 *          do one-time operations
 *      } 
 * 
 *      switch(processor.stateName()){
 *          case TypeOfScenario.Scene1: ...
 *      }
 * }
 */ 
public class StateProcessor<T> 
{
	/// <summary>
	/// States run in list order; the index may point one past the end once all of them are done.
	/// </summary>
	private List<T> stateNames;
	private int currentStateNumber;
	private float currentStateTime;
	private bool doingFirstPass;

	public StateProcessor()
	{
		currentStateTime = 0;
		currentStateNumber = 0;
		doingFirstPass = true;
		stateNames = new List<T>();
	}

	/**
	 * Добавляет в список эпизодов более одной operation
	 */ 
	public void addStates(params T[] states)
	{
		foreach (T state in states)
		{
			stateNames.Add(state);
		}
	}
		

	/**
 	* Вставляет в список эпизодов эпизод после текущего
 	*/
	public void insertState(T state)
	{
		// Goes right after the current state, so the next nextState call reaches it; the current
		// index stays the same.
		stateNames.Insert(currentStateNumber+1, state);
	} 

	/**
	 * Удаляет из списка эпизодов текущий эпизод
	 */ 
	public void removeCurrentState()
	{
		// The following state moves into the current index without resetting the first-pass flag
		// or the time.
		stateNames.RemoveAt(currentStateNumber);
	}

	/**
	 * Проверка на то, делается ли однократный проход эпизода
	 */ 
	public bool firstPass()
	{
		// True only once after each state change.
		bool returnValue = doingFirstPass;
		doingFirstPass = false;
		return returnValue;
	} 

	public T stateName()
	{
		// Throws when noStates() is true, so check that first.
		return stateNames[currentStateNumber];
	}

	public float stateTime()
	{
		return currentStateTime;
	}

	public void updateTime(float deltaTime)
	{
		currentStateTime += deltaTime;
	}

	public void updateTime()
	{
		updateTime(Time.deltaTime);
	}

	public void nextState(bool condition = true)
	{
		if (!condition) return;

		doingFirstPass = true;
		currentStateNumber++;
		currentStateTime = 0;
	} 

	/**
	 * Переход на определённый эпизод
	 */ 
	public void moveTo(T state)
	{
		doingFirstPass = true;
		// The state must be in the list; the first equal entry is used.
		currentStateNumber = stateNames.FindIndex(x => x.Equals(state));
		currentStateTime = 0;
	} 

	/**
	 * Переход на предыдущий эпизод
	 */ 
	public void prevState()
	{
		doingFirstPass = true;
		currentStateNumber--;
		currentStateTime = 0;
	}

	public bool noStates()
	{
		// True once nextState moves past the last state, e.g. index 3 with 3 states.
		return currentStateNumber > stateNames.Count - 1;
	}


	public int stateNumber()
	{
		return currentStateNumber;
	} 

	public void checkStateTime(float maxStateTime)
	{
		// Strictly greater, so a limit of 2 advances on the first frame after 2 seconds.
		if (stateTime() > maxStateTime)
		{
			nextState();
		}
	}
} 
