using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Текстовое поле. Нужен колайдер.
/// </summary>
public class textbox : MonoBehaviour
{	
	/// <summary>
	/// Неитивная клавиатура.
	/// </summary>
    public native_keyboard nativeKeyboard;
	
	/// <summary>
	/// Объект с компонентом Text.
	/// </summary>
    public GameObject textField;
	
	/// <summary>
	/// Максимальная длина вводимого текста.
	/// </summary>
    public int maxLength;
	
	/// <summary>
	/// Флаг, указывающий, что текстовое поле предназанчено только для чтения и ввод в него не должен быть доступен.
	/// </summary>
	public bool readOnly;
	
	/// <summary>
	/// Цвет фона текстового поля в режиме ввода.
	/// </summary>
	public Color focusedColor = Color.white;

	/// <summary>
	/// Флаг, указывающий, что ввод с клавиатуры производится.
	/// </summary>
	private bool inputActivated;

	/// <summary>
	/// Исходный цвет фона текстового поля.
	/// </summary>
	private UnityEngine.Color originalColor = Color.white;

	/// <summary>
	/// Событие завершения ввода.
	/// </summary>
	public event EventHandler InputDone = delegate{};	
	
	/// <summary>
	/// Получить или задать видимость текстового поля.
	/// </summary>
	public bool visible
	{
		// Visible only when both the background sprite and the text mesh render; Update does
		// nothing while the field is hidden.
		get { return GetComponent<SpriteRenderer>().enabled && textField.GetComponent<MeshRenderer>().enabled;}
		set 
		{ 
			GetComponent<SpriteRenderer>().enabled = value;
			textField.GetComponent<MeshRenderer>().enabled = value; 
		}
	}
	
	/// <summary>
	/// Метод очистки поля.
	/// </summary>
	public void Clear()
	{
		if (textField == null || textField.GetComponent<TextMesh>() == null)
		{
			print ("Отсутствует ссылка на игровой объект, представляющий текстовое поле ввода/вывода, " 
				+ "или у этого объекта отсутствует компонент TextMesh!");
			return;
		}
		
		// Clearing also ends editing and raises InputDone with the keyboard text.
		textField.GetComponent<TextMesh>().text = String.Empty;
		StopEditing();
	}

	/// <summary>
	/// Метод сброса параметров этого компонента.
	/// </summary>
	public void Reset()
	{
		// Clear already stops editing, but it returns early when the TextMesh is missing, so these
		// steps still run here.
		Clear();
		inputActivated = false;
		RestoreOriginalColor();
		nativeKeyboard.turnOff();
	}
	
	/// <summary>
	/// Метод формирования события окончания ввода текста. Должен выполняться вручную в случае окончания ввода с клавиатуры НЕ 
	///	средствами самого элемента управления, например из обработчика нажатия клавиши Enter.
	/// </summary>
	public void StopEditing()
	{
       // The text is read before the keyboard is turned off. InputDone receives it as the sender,
       // with null arguments.
       string text = nativeKeyboard.inputText();
		
		inputActivated = false;
		
		RestoreOriginalColor();
		
		nativeKeyboard.turnOff();
		
	   InputDone(text,null);
	}

    /// <summary>
    /// Метод работы с текстовым полем. Возвращает введенный текст.
    /// </summary>
    public string GetText()
    {
		if (textField == null || textField.GetComponent<TextMesh>() == null)
		{
			print ("Отсутствует ссылка на игровой объект, представляющий текстовое поле ввода/вывода, " 
				+ "или у этого объекта отсутствует компонент TextMesh!");
			return string.Empty;
		}

		return textField.GetComponent<TextMesh>().text;
    }

	/// <summary>
	/// Метод проверки состояния поля. Возвращает истину, если в настоящий момент в поле производится ввод текста.
	/// </summary>
	public bool IsEditing()
	{
		return inputActivated;
	}
	
	/// <summary>
	/// Метод обновления состояния текстового поля.
	/// </summary>
	void Update ()
	{
		// A missing reference or a maxLength below 1 skips the whole frame, including click
		// handling.
		if (!ValidateInputParameters() || !visible)
		{
			return;
		}

		var mouseDown = Input.GetMouseButtonDown(0);
		
		List<GameObject> gos = new List<GameObject>();
		if(mouseDown)
		{	
			
			// Every object under the click is collected, so overlapping colliders do not hide this
			// field.
			foreach(var c in Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition))) {
				gos.Add(c.gameObject);
			}
		}

		// A click on this field starts editing unless it is already editing or readOnly; a click
		// anywhere else ends editing.
		if (mouseDown && gos.ExtractTextboxes().Contains(gameObject))
		{ 
			if (!IsEditing() && !readOnly)
			{ 
				inputActivated = true;
				ChangeColorOnFocused();
				// The keyboard is opened with maxLength as its input limit.
				nativeKeyboard.turnOn(maxLength);
			}
		}
		else if(mouseDown && IsEditing())
		{ 
			StopEditing();
		}

		if (inputActivated)
		{
			TextMesh tm = textField.GetComponent<TextMesh>();
			// When input is done, the final text goes to the mesh and InputDone is raised once;
			// until then the mesh mirrors the current keyboard text.
			if (nativeKeyboard.inputDone())
			{
				inputActivated = false;
				RestoreOriginalColor();
				tm.text = nativeKeyboard.inputText();
				InputDone(nativeKeyboard.inputText(),null);
			}
			
			else if (tm.text != nativeKeyboard.currentText()) //while scrolling text in unity editor
			{
				tm.text = nativeKeyboard.currentText();
			}
		}
	}
	
	/// <summary>
	/// Метод изменения цвета поля при активации.
	/// </summary>
	private void ChangeColorOnFocused()
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		// The current color is saved here so RestoreOriginalColor can put it back; before any
		// focus the restore color is white.
		originalColor = sr.color;
		sr.color = focusedColor;
	}
	
	/// <summary>
	/// Метод возвращения исходного цвета поля при деактивации.
	/// </summary>
	private void RestoreOriginalColor()
	{
		GetComponent<SpriteRenderer>().color = originalColor;
	}

	/// <summary>
	/// Вспомогательный метод, проверяющий корректность входных данных.
	/// </summary>
	bool ValidateInputParameters()
	{
		if (nativeKeyboard == null)
		{
			print ("Отсутствует ссылка на скрипт, управляющий вводом с клавиатуры (nativeKeyboard)");
			return false;
		}
				
		if (textField == null || textField.GetComponent<TextMesh>() == null)
		{
			print ("Отсутствует ссылка на игровой объект, представляющий текстовое поле ввода/вывода, " 
				+ "или у этого объекта отсутствует компонент TextMesh!");
			return false;
		}
		
		if (GetComponent<SpriteRenderer>() == null)
		{
			print ("У выбранного элемента управления отсутствует компонент SpriteRenderer!");
			return false;
		}

		// A length of zero or less disables the field.
		if (maxLength < 1)
		{
			print ("Максимальное допустимое количество символов в текстовом поле (maxLength) должно быть больше 0!");
			return false;
		}
		
		return true;
	}
}
