/*
 * Runs a step-by-step tutorial on an overlay canvas. Callers add steps with AddStep, then call
 * Start, then call NextStep to advance. The manager never subscribes to the next button, so the
 * caller must route clicks to NextStep. Each step sets the text, moves a highlight rectangle over
 * its target element, and places the text and the button beside it. Moving past the last step
 * collapses the overlay.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace JaltaNix.UI.WPF.Utilities.Tutorial;

public class TutorialManager
{
	private List<TutorialStep> _steps;
	private Canvas _overlayCanvas;
	private TextBlock _tutorialText;
	private Rectangle _highlightBox;
	private Button _nextButton;
	/// <summary>
	/// Index of the shown step. NextStep keeps incrementing it past the step count, and each such
	/// call ends the tutorial again.
	/// </summary>
	private int _currentStepIndex = 0;

	public TutorialManager(Canvas overlayCanvas, TextBlock tutorialText, Rectangle highlightBox, Button nextButton)
	{
		_steps = [];
		_overlayCanvas = overlayCanvas;
		_tutorialText = tutorialText;
		_highlightBox = highlightBox;
		_nextButton = nextButton;
	}

	public void AddStep(string description, UIElement elementToHighlight)
	{
		_steps.Add(new TutorialStep
		{
			Description = description,
			ElementToHighlight = elementToHighlight
		});
	}

	public void Start()
	{
		// Resetting to 0 lets the tutorial be replayed from the first step. With no steps, this
		// ends the tutorial at once.
		_currentStepIndex = 0;
		ShowStep(_currentStepIndex);
	}

	private void ShowStep(int stepIndex)
	{
		if (stepIndex >= _steps.Count)
		{
			EndTutorial();
			return;
		}

		var step = _steps[stepIndex];
		_tutorialText.Text = step.Description;
		HighlightElement(step.ElementToHighlight);
	}

	private void HighlightElement(UIElement element)
	{
		// Going through screen coordinates maps the element's origin into the canvas's own space,
		// even when the two sit in different parts of the visual tree. PointToScreen throws if the
		// element is not connected to a presentation source.
		var elementPosition = element.PointToScreen(new Point(0, 0));
		var canvasPosition = _overlayCanvas.PointFromScreen(elementPosition);

		// RenderSize comes from the last layout pass, so an element that has never been laid out
		// gets a zero-size highlight.
		_highlightBox.Width = element.RenderSize.Width;
		_highlightBox.Height = element.RenderSize.Height;
		Canvas.SetLeft(_highlightBox, canvasPosition.X);
		Canvas.SetTop(_highlightBox, canvasPosition.Y);

		PositionTutorialText(canvasPosition, element.RenderSize);
	}

	private void PositionTutorialText(Point elementPos, Size elementSize)
	{
		var canvasWidth = _overlayCanvas.ActualWidth;
		var canvasHeight = _overlayCanvas.ActualHeight;
		const double margin = 10;

		AdjustTextPosition(elementPos, elementSize, margin, canvasWidth, canvasHeight);
		PositionNextButton(elementPos, elementSize, margin, canvasWidth, canvasHeight);
	}

	private void AdjustTextPosition(Point elementPos, Size elementSize, double margin, double canvasWidth,
		double canvasHeight)
	{
		// ActualWidth and ActualHeight also come from the last layout, so new text set just before
		// may not be measured yet.
		var topPosition = elementPos.Y - _tutorialText.ActualHeight - margin;
		var bottomPosition = elementPos.Y + elementSize.Height + margin;
		var leftPosition = elementPos.X - _tutorialText.ActualWidth - margin;
		var rightPosition = elementPos.X + elementSize.Width + margin;

		// Placement is tried in this order: below, above, right, left, and otherwise below with a
		// forced width. For example, on a 600-high canvas with text 50 high and margin 10, an
		// element at Y=500 that is 40 high gives bottom 550; 550+50=600 fits, so the text goes
		// below. At Y=520, below overflows, and top 460 is at least 0, so the text goes above.
		if (bottomPosition + _tutorialText.ActualHeight <= canvasHeight)
		{
			Canvas.SetLeft(_tutorialText,
				Math.Min(elementPos.X, canvasWidth - _tutorialText.ActualWidth));
			Canvas.SetTop(_tutorialText, bottomPosition);
		}
		else if (topPosition >= 0)
		{
			Canvas.SetLeft(_tutorialText,
				Math.Min(elementPos.X, canvasWidth - _tutorialText.ActualWidth));
			Canvas.SetTop(_tutorialText, topPosition);
		}
		else if (rightPosition + _tutorialText.ActualWidth <= canvasWidth)
		{
			Canvas.SetLeft(_tutorialText, rightPosition);
			Canvas.SetTop(_tutorialText, elementPos.Y);
		}
		else if (leftPosition >= 0)
		{
			Canvas.SetLeft(_tutorialText, leftPosition);
			Canvas.SetTop(_tutorialText, elementPos.Y);
		}
		else
		{
			Canvas.SetLeft(_tutorialText,
				Math.Min(elementPos.X, canvasWidth - _tutorialText.ActualWidth));
			Canvas.SetTop(_tutorialText, bottomPosition);
			// No branch clears this Width and wrapping afterward, so they stay set for later
			// steps.
			_tutorialText.Width = canvasWidth - elementPos.X - margin;
			_tutorialText.TextWrapping = TextWrapping.Wrap;
		}
	}

	private void PositionNextButton(Point elementPos, Size elementSize, double margin, double canvasWidth,
		double canvasHeight)
	{
		var topPosition = elementPos.Y - _nextButton.ActualHeight - margin;
		var bottomPosition = elementPos.Y + elementSize.Height + margin;
		var leftPosition = elementPos.X - _nextButton.ActualWidth - margin;
		var rightPosition = elementPos.X + elementSize.Width + margin;
		// The sideways positions for the button skip past the text's width plus a margin, so the
		// button sits beyond the text.
		var textRightPosition = rightPosition + _tutorialText.ActualWidth + margin;
		var textLeftPosition = leftPosition - _tutorialText.ActualWidth - margin;

		// This follows the same order as the text placement, but is tested with the button's own
		// size.
		if (bottomPosition + _nextButton.ActualHeight <= canvasHeight)
		{
			Canvas.SetLeft(_nextButton,
				Math.Min(elementPos.X + _tutorialText.ActualWidth + margin, canvasWidth - _nextButton.ActualWidth));
			Canvas.SetTop(_nextButton, bottomPosition);
		}
		else if (topPosition >= 0)
		{
			Canvas.SetLeft(_nextButton,
				Math.Min(elementPos.X + _tutorialText.ActualWidth + margin, canvasWidth - _nextButton.ActualWidth));
			Canvas.SetTop(_nextButton, topPosition);
		}
		else if (textRightPosition + _nextButton.ActualWidth <= canvasWidth)
		{
			Canvas.SetLeft(_nextButton, textRightPosition);
			Canvas.SetTop(_nextButton, elementPos.Y);
		}
		else if (textLeftPosition >= 0)
		{
			Canvas.SetLeft(_nextButton, textLeftPosition);
			Canvas.SetTop(_nextButton, elementPos.Y);
		}
		else
		{
			Canvas.SetLeft(_nextButton,
				Math.Min(elementPos.X + _tutorialText.ActualWidth + margin, canvasWidth - _nextButton.ActualWidth));
			Canvas.SetTop(_nextButton, bottomPosition);
		}
	}

	public void NextStep()
	{
		_currentStepIndex++;
		ShowStep(_currentStepIndex);
	}

	public void EndTutorial()
	{
		// Only the overlay is hidden. The steps and the index are kept.
		_overlayCanvas.Visibility = Visibility.Collapsed;
	}
}

public class TutorialStep
{
	public string Description { get; set; }

	public UIElement ElementToHighlight { get; set; }
}

public class TutorialTexts
{
	public static string NewButtonText { get; } = "Este botón te permite crear un nuevo registro.";
	public static string CancelButtonText { get; } = "Este botón cancela la operación actual.";
	public static string SaveButtonText { get; } = "Este botón guarda los cambios realizados.";
	public static string PrintButtonText { get; } = "Este botón imprime el documento actual.";
	public static string EditButtonText { get; } = "Este botón te permite editar el registro seleccionado.";
	public static string DeleteButtonText { get; } = "Este botón elimina el registro seleccionado.";
}
