using Autodesk.Revit.DB;


namespace PrivoNia {
	/// <summary>
	/// To avoid Modal Error dialogues in the middle of code execution, we can use this Failure Preprocessor to silently handle the Revit Errors and Warnings...
	/// </summary>
	public class FailureHandler : IFailuresPreprocessor {
		/// <summary>
		/// Holds only the last failure seen, since each one overwrites it.
		/// </summary>
		public string ErrorMessage {
			get;
			set;
		}
		public string ErrorSeverity {
			get;
			set;
		}
		public FailureHandler() {
			ErrorMessage = "";
			ErrorSeverity = "";
		}
		public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor) {
			var failList = failuresAccessor.GetFailureMessages();
			var resolution = false;
			// No failures means nothing to record, so both properties keep their previous values.
			if (failList.Count == 0) {
				return FailureProcessingResult.Continue;
			}

			foreach (var failure in failList) {
				failure.GetFailureDefinitionId();
				try {
					ErrorMessage = failure.GetDescriptionText();
				} catch {
					ErrorMessage = "Unknown Error";
				}
				// A failure that throws here is skipped, leaving it neither deleted nor resolved.
				try {
					var severity = failure.GetSeverity();
					ErrorSeverity = severity.ToString();
					if (severity == FailureSeverity.Warning) {
						// Delete it if its a Warning...
						failuresAccessor.DeleteWarning(failure);
					} else {
						failuresAccessor.ResolveFailure(failure);
						resolution = true;
					}
				} catch {
				}
			}
			if (resolution) {
				// Resolving at least one failure means the transaction must be re-run through
				// failure processing, so ProceedWithCommit is returned; otherwise Continue lets
				// the commit go on.
				return FailureProcessingResult.ProceedWithCommit;
			} else {
				return FailureProcessingResult.Continue;
			}
		}
	}
}
