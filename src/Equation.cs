/*
 * Holds an equation's parts and its candidate answers. Randomize re-rolls each part in list order,
 * and GetCorrectAnswer scans AnswersMath, which must be assigned before the call, for the first
 * answer flagged correct.
 */
using System.Collections.Generic;

namespace SchoolProject
{
	public class Equation
	{
		public bool ForceWholeNumber { get; private set; }
		public List<Part> PartList { get; private set; }
		public List<Number> AnswersMath { get; set; }
		public bool IsPrimeComposite { get; private set; }

		public Equation(bool _forceWholeNumber, List<Part> _partList, bool _isPrimeComposite)
		{
			ForceWholeNumber = _forceWholeNumber;
			PartList = _partList;
			IsPrimeComposite = _isPrimeComposite;
		}

		public void Randomize()
		{
			for (int i = 0; i < PartList.Count; i++)
			{
				PartList[i].Randomize();
			}
		}

		public Number GetCorrectAnswer()
		{
			for (int i = 0; i < AnswersMath.Count; i++)
			{
				if(AnswersMath[i].IsAnswerCorrect)
				{
					return AnswersMath[i];
				}
			}
			// Reached when no answer is flagged correct, or the list is empty.
			return new Number();
		}
	}
}
