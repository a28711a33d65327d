// Stand-in for the SharePoint server (Microsoft.SharePoint, .Workflow, .WorkflowActions) and for
// Microsoft.Office.Workflow.Utility, which cannot be had here: only the members that Workflow1 calls,
// and SPWorkflowHost, which does the server's part for one workflow instance.
namespace Microsoft.SharePoint {
	public class SPWeb {
	}

	public class SPListItem {
		public string DisplayName;
	}
}

namespace Microsoft.SharePoint.Workflow {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Workflow.Activities;

	public class SPWorkflowActivationProperties {
		public Guid WorkflowId;
		public SPWeb Web;
		public SPListItem Item;
		public string Originator;
		public string InitiationData;
	}

	public class SPWorkflowTaskProperties {
		public string Title;
		public string AssignedTo;
		public int TaskType;
		public Hashtable ExtendedProperties = new Hashtable();

		internal SPWorkflowTaskProperties Copy() {
			SPWorkflowTaskProperties copy = (SPWorkflowTaskProperties)MemberwiseClone();
			copy.ExtendedProperties = new Hashtable(ExtendedProperties);
			return copy;
		}
	}

	public class SPWorkflowTask {
		public readonly Guid Id;
		public readonly SPWorkflowTaskProperties Properties;
		public bool Completed { get; internal set; }

		internal SPWorkflowTask(Guid id, SPWorkflowTaskProperties properties) {
			Id = id;
			Properties = properties;
		}
	}

	//Runs one workflow instance: starts it, keeps its tasks, and hands each submitted task form to the
	//activity that waits for that task's change. An exception from the workflow stops it and is kept.
	public class SPWorkflowHost {
		private readonly SequentialWorkflowActivity workflow;
		private readonly List<SPWorkflowTask> tasks = new List<SPWorkflowTask>();
		private readonly Dictionary<Guid, Action> changeWaits = new Dictionary<Guid, Action>();
		internal readonly SPWorkflowActivationProperties Properties;

		public bool Completed { get; private set; }
		public Exception Error { get; private set; }

		public SPWorkflowHost(SequentialWorkflowActivity workflow, SPWorkflowActivationProperties properties) {
			this.workflow = workflow;
			Properties = properties;
		}

		public List<SPWorkflowTask> OpenTasks {
			get { return tasks.FindAll(task => !task.Completed); }
		}

		public void Start() {
			Run(() => workflow.Execute(this, () => Completed = true));
		}

		//The task form's submit: merges the values into the task's properties and raises its change.
		public void AlterTask(SPWorkflowTask task, Hashtable values) {
			foreach (DictionaryEntry value in values)
				task.Properties.ExtendedProperties[value.Key] = value.Value;
			Action changed;
			if (changeWaits.Remove(task.Id, out changed))
				Run(changed);
		}

		private void Run(Action step) {
			try {
				step();
			}
			catch (Exception e) {
				Error = e;
				changeWaits.Clear();
			}
		}

		internal SPWorkflowTask Find(Guid id) {
			return tasks.Find(task => task.Id == id);
		}

		internal void AddTask(Guid id, SPWorkflowTaskProperties properties) {
			tasks.Add(new SPWorkflowTask(id, properties.Copy()));
		}

		internal void DeleteTask(Guid id) {
			tasks.Remove(Find(id));
		}

		internal void WaitForChange(Guid id, Action changed) {
			changeWaits[id] = changed;
		}
	}
}

namespace Microsoft.SharePoint.WorkflowActions {
	using System;
	using System.Collections.Specialized;
	using System.Workflow.Activities;
	using System.Workflow.ComponentModel;
	using System.Workflow.Runtime;
	using Microsoft.SharePoint.Workflow;

	//Sets the bound WorkflowProperties and WorkflowId from the activation properties, then raises Invoked.
	public class OnWorkflowActivated: Activity {
		public static readonly DependencyProperty WorkflowIdProperty = new DependencyProperty("WorkflowId");
		public static readonly DependencyProperty WorkflowPropertiesProperty = new DependencyProperty("WorkflowProperties");
		public CorrelationToken CorrelationToken;
		public string EventName;
		public event EventHandler<ExternalDataEventArgs> Invoked;

		internal override void Execute(object host, Action done) {
			SPWorkflowActivationProperties properties = ((SPWorkflowHost)host).Properties;
			SetValue(WorkflowPropertiesProperty, properties);
			SetValue(WorkflowIdProperty, properties.WorkflowId);
			Invoked?.Invoke(this, new ExternalDataEventArgs());
			done();
		}
	}

	//Raises MethodInvoking, then opens a task with a copy of the bound TaskProperties under the bound TaskId.
	public class CreateTask: Activity {
		public static readonly DependencyProperty TaskIdProperty = new DependencyProperty("TaskId");
		public static readonly DependencyProperty TaskPropertiesProperty = new DependencyProperty("TaskProperties");
		public CorrelationToken CorrelationToken;
		public int ListItemId;
		public HybridDictionary SpecialPermissions;
		public event EventHandler MethodInvoking;

		internal override void Execute(object host, Action done) {
			MethodInvoking?.Invoke(this, EventArgs.Empty);
			((SPWorkflowHost)host).AddTask((Guid)GetValue(TaskIdProperty), (SPWorkflowTaskProperties)GetValue(TaskPropertiesProperty));
			done();
		}
	}

	//Waits for the change of the bound task, writes a fresh copy of its properties to the bound
	//AfterProperties, then raises Invoked.
	public class OnTaskChanged: Activity {
		public static readonly DependencyProperty TaskIdProperty = new DependencyProperty("TaskId");
		public static readonly DependencyProperty AfterPropertiesProperty = new DependencyProperty("AfterProperties");
		public SPWorkflowTaskProperties BeforeProperties;
		public CorrelationToken CorrelationToken;
		public string Executor;
		public event EventHandler<ExternalDataEventArgs> Invoked;

		internal override void Execute(object host, Action done) {
			SPWorkflowHost spHost = (SPWorkflowHost)host;
			Guid taskId = (Guid)GetValue(TaskIdProperty);
			spHost.WaitForChange(taskId, () => {
				SetValue(AfterPropertiesProperty, spHost.Find(taskId).Properties.Copy());
				Invoked?.Invoke(this, new ExternalDataEventArgs());
				done();
			});
		}
	}

	public class CompleteTask: Activity {
		public static readonly DependencyProperty TaskIdProperty = new DependencyProperty("TaskId");
		public CorrelationToken CorrelationToken;
		public string TaskOutcome;

		internal override void Execute(object host, Action done) {
			((SPWorkflowHost)host).Find((Guid)GetValue(TaskIdProperty)).Completed = true;
			done();
		}
	}

	public class DeleteTask: Activity {
		public static readonly DependencyProperty TaskIdProperty = new DependencyProperty("TaskId");
		public CorrelationToken CorrelationToken;

		internal override void Execute(object host, Action done) {
			((SPWorkflowHost)host).DeleteTask((Guid)GetValue(TaskIdProperty));
			done();
		}
	}
}

namespace Microsoft.Office.Workflow.Utility {
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;
	using Microsoft.SharePoint;

	public class Contact {
		public string DisplayName;

		//One Contact for each Person element, its DisplayName from its child; none where the text holds none.
		public static Contact[] ToContacts(string xml, SPWeb web) {
			List<Contact> contacts = new List<Contact>();
			XmlReader reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
			while (reader.ReadToFollowing("Person")) {
				Contact contact = new Contact();
				if (reader.ReadToDescendant("DisplayName"))
					contact.DisplayName = reader.ReadElementContentAsString();
				contacts.Add(contact);
			}
			return contacts.ToArray();
		}
	}
}
