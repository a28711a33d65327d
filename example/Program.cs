// The host's part for one run of Workflow1: starts it for an item with the initiation data in a file,
// then takes one submitted task form a line from standard input: assignee;field=value;field=value
namespace ApprovalSequentialEdition {
	using System;
	using System.Collections;
	using System.IO;
	using Microsoft.SharePoint;
	using Microsoft.SharePoint.Workflow;

	public static class Program {
		/// <summary>
		/// args[0] is the path of the initiation data file, args[1] the item's display name and
		/// args[2] the originator, and all three are read before the host starts.
		/// </summary>
		public static void Main(string[] args) {
			SPWorkflowActivationProperties properties = new SPWorkflowActivationProperties();
			properties.WorkflowId = Guid.NewGuid();
			properties.Web = new SPWeb();
			properties.Item = new SPListItem();
			properties.Item.DisplayName = args[1];
			properties.Originator = args[2];
			properties.InitiationData = File.ReadAllText(args[0]);
			SPWorkflowHost host = new SPWorkflowHost(new Workflow1(), properties);
			host.Start();
			Print(host);
			string line;
			// Each line up to the end of input is one form. The first open task whose assignee
			// equals the text before the first ';' takes it, and a line naming no one with an open
			// task is reported and skipped.
			while ((line = Console.ReadLine()) != null) {
				string[] fields = line.Split(';');
				SPWorkflowTask task = host.OpenTasks.Find(open => open.Properties.AssignedTo == fields[0]);
				if (task == null) {
					Console.WriteLine("no open task for " + fields[0]);
					continue;
				}
				Hashtable values = new Hashtable();
				for (int i = 1; i < fields.Length; i++) {
					// Splitting into at most two parts keeps any later '=' in the value, so
					// "comments=a=b" stores "a=b" under comments.
					string[] field = fields[i].Split('=', 2);
					values[field[0]] = field[1];
				}
				host.AlterTask(task, values);
				Print(host);
			}
		}

		/// <summary>
		/// An error outranks completion, and otherwise each open task prints as one line.
		/// </summary>
		private static void Print(SPWorkflowHost host) {
			if (host.Error != null)
				Console.WriteLine("error: " + host.Error.Message);
			else if (host.Completed)
				Console.WriteLine("workflow completed");
			else
				foreach (SPWorkflowTask task in host.OpenTasks) {
					Hashtable extended = task.Properties.ExtendedProperties;
					Console.WriteLine("task {0} for {1}: {2} | beforeComments: {3} | afterComments: {4}", task.Properties.TaskType,
						task.Properties.AssignedTo, task.Properties.Title, Escape(extended["beforeComments"]), Escape(extended["afterComments"]));
				}
		}

		private static string Escape(object comments) {
			// Concatenating with "" turns a missing comment into an empty string, and escaping
			// newlines keeps each task on one output line.
			return ("" + comments).Replace("\n", "\\n");
		}
	}
}
