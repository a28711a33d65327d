/*
 * Runs a SharePoint approval chain in which task1 is approved first, then task2, then task3 and
 * task4 in parallel, and any rejection sends the item back. InitializeComponent builds nested
 * while loops whose conditions read the approval flags. Each task is a create, wait-for-change,
 * complete and delete sequence. The create handlers give each task a fresh id and copy other
 * approvers' comments into it. The change handlers parse the result, pick the next assignee and
 * set or clear the flags that decide which loop repeats, while a task1 rejection routes task0 to
 * the originator.
 */
namespace ApprovalSequentialEdition {
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Linq;
	using System.Workflow.Activities;
	using System.Workflow.ComponentModel;
	using System.Workflow.Runtime;
	using Microsoft.SharePoint.Workflow;
	using Microsoft.Office.Workflow.Utility;
	using System.Xml;
	using System.Xml.Serialization;

	public sealed class Workflow1: SequentialWorkflowActivity {
	System.Workflow.Activities.CodeActivity code;
	private Microsoft.SharePoint.WorkflowActions.DeleteTask deleteTask4;
	private Microsoft.SharePoint.WorkflowActions.CompleteTask completeTask4;
	private Microsoft.SharePoint.WorkflowActions.OnTaskChanged onTaskChanged4;
	private Microsoft.SharePoint.WorkflowActions.CreateTask createTask4;
	private System.Workflow.Activities.SequenceActivity sequence3;
	private System.Workflow.Activities.SequenceActivity task4;
	private System.Workflow.Activities.SequenceActivity task3;
	private System.Workflow.Activities.ParallelActivity parallel;
	private Microsoft.SharePoint.WorkflowActions.DeleteTask deleteTask3;
	private Microsoft.SharePoint.WorkflowActions.CompleteTask completeTask3;
	private Microsoft.SharePoint.WorkflowActions.OnTaskChanged onTaskChanged3;
	private Microsoft.SharePoint.WorkflowActions.CreateTask createTask3;
	private System.Workflow.Activities.WhileActivity while3;
	private Microsoft.SharePoint.WorkflowActions.OnTaskChanged onTaskChanged2;
	private Microsoft.SharePoint.WorkflowActions.CompleteTask completeTask2;
	private Microsoft.SharePoint.WorkflowActions.DeleteTask deleteTask2;
	private System.Workflow.Activities.SequenceActivity sequence2;
	private Microsoft.SharePoint.WorkflowActions.CreateTask createTask2;
	private System.Workflow.Activities.WhileActivity while2;
	private System.Workflow.Activities.IfElseBranchActivity task0;
	private System.Workflow.Activities.IfElseBranchActivity task1;
	private System.Workflow.Activities.IfElseActivity ifElse;
	private System.Workflow.Activities.SequenceActivity sequence1;
	private System.Workflow.Activities.WhileActivity while1;
	private Microsoft.SharePoint.WorkflowActions.DeleteTask deleteTask0;
	private Microsoft.SharePoint.WorkflowActions.CompleteTask completeTask0;
	private Microsoft.SharePoint.WorkflowActions.OnTaskChanged onTaskChanged0;
	private Microsoft.SharePoint.WorkflowActions.CreateTask createTask0;
	private Microsoft.SharePoint.WorkflowActions.DeleteTask deleteTask1;
	private Microsoft.SharePoint.WorkflowActions.CompleteTask completeTask1;
	private Microsoft.SharePoint.WorkflowActions.OnTaskChanged onTaskChanged1;
	private Microsoft.SharePoint.WorkflowActions.CreateTask createTask1;

	private Microsoft.SharePoint.WorkflowActions.OnWorkflowActivated onWorkflowActivated;

	/// <summary>
	/// Builds the tree from the inside out. while3 repeats sequence3 (while2, the parallel
	/// task3/task4, then code) until both parallel tasks pass. while2 repeats sequence2 until task2
	/// passes, and sequence2 first runs while1. while1 repeats an if/else that runs task1 while
	/// runTask1 is true; otherwise it runs task0, the second branch, which has no condition. Every
	/// ActivityBind resolves Workflow1 fields by their path strings. CanModifyActivities is opened
	/// first and closed last so the collections can be filled.
	/// </summary>
	private void InitializeComponent() {
		this.CanModifyActivities = true;
		System.Workflow.Runtime.CorrelationToken correlationtoken1 = new System.Workflow.Runtime.CorrelationToken();
		System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind4 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind5 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind6 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.Runtime.CorrelationToken correlationtoken2 = new System.Workflow.Runtime.CorrelationToken();
		System.Workflow.ComponentModel.ActivityBind activitybind7 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind8 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind9 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind10 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind11 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind12 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.Activities.CodeCondition codecondition1 = new System.Workflow.Activities.CodeCondition();
		System.Workflow.Runtime.CorrelationToken correlationtoken3 = new System.Workflow.Runtime.CorrelationToken();
		System.Workflow.ComponentModel.ActivityBind activitybind13 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind14 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind15 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind16 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind17 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind18 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.Runtime.CorrelationToken correlationtoken4 = new System.Workflow.Runtime.CorrelationToken();
		System.Workflow.ComponentModel.ActivityBind activitybind19 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind20 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind21 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind22 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind23 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind24 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.Runtime.CorrelationToken correlationtoken5 = new System.Workflow.Runtime.CorrelationToken();
		System.Workflow.ComponentModel.ActivityBind activitybind25 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind26 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind27 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind28 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind29 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.ComponentModel.ActivityBind activitybind30 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.Activities.CodeCondition codecondition2 = new System.Workflow.Activities.CodeCondition();
		System.Workflow.Activities.CodeCondition codecondition3 = new System.Workflow.Activities.CodeCondition();
		System.Workflow.Activities.CodeCondition codecondition4 = new System.Workflow.Activities.CodeCondition();
		System.Workflow.ComponentModel.ActivityBind activitybind31 = new System.Workflow.ComponentModel.ActivityBind();
		System.Workflow.Runtime.CorrelationToken correlationtoken6 = new System.Workflow.Runtime.CorrelationToken();
		System.Workflow.ComponentModel.ActivityBind activitybind32 = new System.Workflow.ComponentModel.ActivityBind();

		this.deleteTask0 = new Microsoft.SharePoint.WorkflowActions.DeleteTask();
		this.completeTask0 = new Microsoft.SharePoint.WorkflowActions.CompleteTask();
		this.onTaskChanged0 = new Microsoft.SharePoint.WorkflowActions.OnTaskChanged();
		this.createTask0 = new Microsoft.SharePoint.WorkflowActions.CreateTask();
		this.deleteTask1 = new Microsoft.SharePoint.WorkflowActions.DeleteTask();
		this.completeTask1 = new Microsoft.SharePoint.WorkflowActions.CompleteTask();
		this.onTaskChanged1 = new Microsoft.SharePoint.WorkflowActions.OnTaskChanged();
		this.createTask1 = new Microsoft.SharePoint.WorkflowActions.CreateTask();
		this.task0 = new System.Workflow.Activities.IfElseBranchActivity();
		this.task1 = new System.Workflow.Activities.IfElseBranchActivity();
		this.ifElse = new System.Workflow.Activities.IfElseActivity();
		this.sequence1 = new System.Workflow.Activities.SequenceActivity();
		this.deleteTask4 = new Microsoft.SharePoint.WorkflowActions.DeleteTask();
		this.completeTask4 = new Microsoft.SharePoint.WorkflowActions.CompleteTask();
		this.onTaskChanged4 = new Microsoft.SharePoint.WorkflowActions.OnTaskChanged();
		this.createTask4 = new Microsoft.SharePoint.WorkflowActions.CreateTask();
		this.deleteTask3 = new Microsoft.SharePoint.WorkflowActions.DeleteTask();
		this.completeTask3 = new Microsoft.SharePoint.WorkflowActions.CompleteTask();
		this.onTaskChanged3 = new Microsoft.SharePoint.WorkflowActions.OnTaskChanged();
		this.createTask3 = new Microsoft.SharePoint.WorkflowActions.CreateTask();
		this.deleteTask2 = new Microsoft.SharePoint.WorkflowActions.DeleteTask();
		this.completeTask2 = new Microsoft.SharePoint.WorkflowActions.CompleteTask();
		this.onTaskChanged2 = new Microsoft.SharePoint.WorkflowActions.OnTaskChanged();
		this.createTask2 = new Microsoft.SharePoint.WorkflowActions.CreateTask();
		this.while1 = new System.Workflow.Activities.WhileActivity();
		this.task4 = new System.Workflow.Activities.SequenceActivity();
		this.task3 = new System.Workflow.Activities.SequenceActivity();
		this.sequence2 = new System.Workflow.Activities.SequenceActivity();
		this.code = new System.Workflow.Activities.CodeActivity();
		this.parallel = new System.Workflow.Activities.ParallelActivity();
		this.while2 = new System.Workflow.Activities.WhileActivity();
		this.sequence3 = new System.Workflow.Activities.SequenceActivity();
		this.while3 = new System.Workflow.Activities.WhileActivity();
		this.onWorkflowActivated = new Microsoft.SharePoint.WorkflowActions.OnWorkflowActivated();
		// 
		// deleteTask0
		// 
		correlationtoken1.Name = "task0_Token";
		correlationtoken1.OwnerActivityName = "task0";
		this.deleteTask0.CorrelationToken = correlationtoken1;
		this.deleteTask0.Name = "deleteTask0";
		activitybind1.Name = "Workflow1";
		activitybind1.Path = "task0_Id";
		this.deleteTask0.SetBinding(Microsoft.SharePoint.WorkflowActions.DeleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
		// 
		// completeTask0
		// 
		this.completeTask0.CorrelationToken = correlationtoken1;
		this.completeTask0.Name = "completeTask0";
		activitybind2.Name = "Workflow1";
		activitybind2.Path = "task0_Id";
		this.completeTask0.TaskOutcome = null;
		this.completeTask0.SetBinding(Microsoft.SharePoint.WorkflowActions.CompleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
		// 
		// onTaskChanged0
		// 
		activitybind3.Name = "Workflow1";
		activitybind3.Path = "task0_Properties";
		this.onTaskChanged0.BeforeProperties = null;
		this.onTaskChanged0.CorrelationToken = correlationtoken1;
		this.onTaskChanged0.Executor = null;
		this.onTaskChanged0.Name = "onTaskChanged0";
		activitybind4.Name = "Workflow1";
		activitybind4.Path = "task0_Id";
		this.onTaskChanged0.Invoked += new System.EventHandler<System.Workflow.Activities.ExternalDataEventArgs>(this.onTaskChanged0_Invoked);
		this.onTaskChanged0.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.AfterPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
		this.onTaskChanged0.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind4)));
		// 
		// createTask0
		// 
		this.createTask0.CorrelationToken = correlationtoken1;
		this.createTask0.ListItemId = -1;
		this.createTask0.Name = "createTask0";
		this.createTask0.SpecialPermissions = null;
		activitybind5.Name = "Workflow1";
		activitybind5.Path = "task0_Id";
		activitybind6.Name = "Workflow1";
		activitybind6.Path = "task0_Properties";
		this.createTask0.MethodInvoking += new System.EventHandler(this.createTask0_MethodInvoking);
		this.createTask0.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind5)));
		this.createTask0.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind6)));
		// 
		// deleteTask1
		// 
		correlationtoken2.Name = "task1_Token";
		correlationtoken2.OwnerActivityName = "task1";
		this.deleteTask1.CorrelationToken = correlationtoken2;
		this.deleteTask1.Name = "deleteTask1";
		activitybind7.Name = "Workflow1";
		activitybind7.Path = "task1_Id";
		this.deleteTask1.SetBinding(Microsoft.SharePoint.WorkflowActions.DeleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind7)));
		// 
		// completeTask1
		// 
		this.completeTask1.CorrelationToken = correlationtoken2;
		this.completeTask1.Name = "completeTask1";
		activitybind8.Name = "Workflow1";
		activitybind8.Path = "task1_Id";
		this.completeTask1.TaskOutcome = null;
		this.completeTask1.SetBinding(Microsoft.SharePoint.WorkflowActions.CompleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind8)));
		// 
		// onTaskChanged1
		// 
		activitybind9.Name = "Workflow1";
		activitybind9.Path = "task1_Properties";
		this.onTaskChanged1.BeforeProperties = null;
		this.onTaskChanged1.CorrelationToken = correlationtoken2;
		this.onTaskChanged1.Executor = null;
		this.onTaskChanged1.Name = "onTaskChanged1";
		activitybind10.Name = "Workflow1";
		activitybind10.Path = "task1_Id";
		this.onTaskChanged1.Invoked += new System.EventHandler<System.Workflow.Activities.ExternalDataEventArgs>(this.onTaskChanged1_Invoked);
		this.onTaskChanged1.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.AfterPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind9)));
		this.onTaskChanged1.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind10)));
		// 
		// createTask1
		// 
		this.createTask1.CorrelationToken = correlationtoken2;
		this.createTask1.ListItemId = -1;
		this.createTask1.Name = "createTask1";
		this.createTask1.SpecialPermissions = null;
		activitybind11.Name = "Workflow1";
		activitybind11.Path = "task1_Id";
		activitybind12.Name = "Workflow1";
		activitybind12.Path = "task1_Properties";
		this.createTask1.MethodInvoking += new System.EventHandler(this.createTask1_MethodInvoking);
		this.createTask1.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind11)));
		this.createTask1.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind12)));
		// 
		// task0
		// 
		this.task0.Activities.Add(this.createTask0);
		this.task0.Activities.Add(this.onTaskChanged0);
		this.task0.Activities.Add(this.completeTask0);
		this.task0.Activities.Add(this.deleteTask0);
		this.task0.Name = "task0";
		// 
		// task1
		// 
		this.task1.Activities.Add(this.createTask1);
		this.task1.Activities.Add(this.onTaskChanged1);
		this.task1.Activities.Add(this.completeTask1);
		this.task1.Activities.Add(this.deleteTask1);
		codecondition1.Condition += new System.EventHandler<System.Workflow.Activities.ConditionalEventArgs>(this.task1_Run);
		this.task1.Condition = codecondition1;
		this.task1.Name = "task1";
		// 
		// ifElse
		// 
		this.ifElse.Activities.Add(this.task1);
		this.ifElse.Activities.Add(this.task0);
		this.ifElse.Name = "ifElse";
		// 
		// sequence1
		// 
		this.sequence1.Activities.Add(this.ifElse);
		this.sequence1.Name = "sequence1";
		// 
		// deleteTask4
		// 
		correlationtoken3.Name = "task4_Token";
		correlationtoken3.OwnerActivityName = "task4";
		this.deleteTask4.CorrelationToken = correlationtoken3;
		this.deleteTask4.Name = "deleteTask4";
		activitybind13.Name = "Workflow1";
		activitybind13.Path = "task4_Id";
		this.deleteTask4.SetBinding(Microsoft.SharePoint.WorkflowActions.DeleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind13)));
		// 
		// completeTask4
		// 
		this.completeTask4.CorrelationToken = correlationtoken3;
		this.completeTask4.Name = "completeTask4";
		activitybind14.Name = "Workflow1";
		activitybind14.Path = "task4_Id";
		this.completeTask4.TaskOutcome = null;
		this.completeTask4.SetBinding(Microsoft.SharePoint.WorkflowActions.CompleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind14)));
		// 
		// onTaskChanged4
		// 
		activitybind15.Name = "Workflow1";
		activitybind15.Path = "task4_Properties";
		this.onTaskChanged4.BeforeProperties = null;
		this.onTaskChanged4.CorrelationToken = correlationtoken3;
		this.onTaskChanged4.Executor = null;
		this.onTaskChanged4.Name = "onTaskChanged4";
		activitybind16.Name = "Workflow1";
		activitybind16.Path = "task4_Id";
		this.onTaskChanged4.Invoked += new System.EventHandler<System.Workflow.Activities.ExternalDataEventArgs>(this.onTaskChanged4_Invoked);
		this.onTaskChanged4.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.AfterPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind15)));
		this.onTaskChanged4.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind16)));
		// 
		// createTask4
		// 
		this.createTask4.CorrelationToken = correlationtoken3;
		this.createTask4.ListItemId = -1;
		this.createTask4.Name = "createTask4";
		this.createTask4.SpecialPermissions = null;
		activitybind17.Name = "Workflow1";
		activitybind17.Path = "task4_Id";
		activitybind18.Name = "Workflow1";
		activitybind18.Path = "task4_Properties";
		this.createTask4.MethodInvoking += new System.EventHandler(this.createTask4_MethodInvoking);
		this.createTask4.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind17)));
		this.createTask4.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind18)));
		// 
		// deleteTask3
		// 
		correlationtoken4.Name = "task3_Token";
		correlationtoken4.OwnerActivityName = "task3";
		this.deleteTask3.CorrelationToken = correlationtoken4;
		this.deleteTask3.Name = "deleteTask3";
		activitybind19.Name = "Workflow1";
		activitybind19.Path = "task3_Id";
		this.deleteTask3.SetBinding(Microsoft.SharePoint.WorkflowActions.DeleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind19)));
		// 
		// completeTask3
		// 
		this.completeTask3.CorrelationToken = correlationtoken4;
		this.completeTask3.Name = "completeTask3";
		activitybind20.Name = "Workflow1";
		activitybind20.Path = "task3_Id";
		this.completeTask3.TaskOutcome = null;
		this.completeTask3.SetBinding(Microsoft.SharePoint.WorkflowActions.CompleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind20)));
		// 
		// onTaskChanged3
		// 
		activitybind21.Name = "Workflow1";
		activitybind21.Path = "task3_Properties";
		this.onTaskChanged3.BeforeProperties = null;
		this.onTaskChanged3.CorrelationToken = correlationtoken4;
		this.onTaskChanged3.Executor = null;
		this.onTaskChanged3.Name = "onTaskChanged3";
		activitybind22.Name = "Workflow1";
		activitybind22.Path = "task3_Id";
		this.onTaskChanged3.Invoked += new System.EventHandler<System.Workflow.Activities.ExternalDataEventArgs>(this.onTaskChanged3_Invoked);
		this.onTaskChanged3.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.AfterPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind21)));
		this.onTaskChanged3.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind22)));
		// 
		// createTask3
		// 
		this.createTask3.CorrelationToken = correlationtoken4;
		this.createTask3.ListItemId = -1;
		this.createTask3.Name = "createTask3";
		this.createTask3.SpecialPermissions = null;
		activitybind23.Name = "Workflow1";
		activitybind23.Path = "task3_Id";
		activitybind24.Name = "Workflow1";
		activitybind24.Path = "task3_Properties";
		this.createTask3.MethodInvoking += new System.EventHandler(this.createTask3_MethodInvoking);
		this.createTask3.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind23)));
		this.createTask3.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind24)));
		// 
		// deleteTask2
		// 
		correlationtoken5.Name = "task2_Token";
		correlationtoken5.OwnerActivityName = "sequence2";
		this.deleteTask2.CorrelationToken = correlationtoken5;
		this.deleteTask2.Name = "deleteTask2";
		activitybind25.Name = "Workflow1";
		activitybind25.Path = "task2_Id";
		this.deleteTask2.SetBinding(Microsoft.SharePoint.WorkflowActions.DeleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind25)));
		// 
		// completeTask2
		// 
		this.completeTask2.CorrelationToken = correlationtoken5;
		this.completeTask2.Name = "completeTask2";
		activitybind26.Name = "Workflow1";
		activitybind26.Path = "task2_Id";
		this.completeTask2.TaskOutcome = null;
		this.completeTask2.SetBinding(Microsoft.SharePoint.WorkflowActions.CompleteTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind26)));
		// 
		// onTaskChanged2
		// 
		activitybind27.Name = "Workflow1";
		activitybind27.Path = "task2_Properties";
		this.onTaskChanged2.BeforeProperties = null;
		this.onTaskChanged2.CorrelationToken = correlationtoken5;
		this.onTaskChanged2.Executor = null;
		this.onTaskChanged2.Name = "onTaskChanged2";
		activitybind28.Name = "Workflow1";
		activitybind28.Path = "task2_Id";
		this.onTaskChanged2.Invoked += new System.EventHandler<System.Workflow.Activities.ExternalDataEventArgs>(this.onTaskChanged2_Invoked);
		this.onTaskChanged2.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.AfterPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind27)));
		this.onTaskChanged2.SetBinding(Microsoft.SharePoint.WorkflowActions.OnTaskChanged.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind28)));
		// 
		// createTask2
		// 
		this.createTask2.CorrelationToken = correlationtoken5;
		this.createTask2.ListItemId = -1;
		this.createTask2.Name = "createTask2";
		this.createTask2.SpecialPermissions = null;
		activitybind29.Name = "Workflow1";
		activitybind29.Path = "task2_Id";
		activitybind30.Name = "Workflow1";
		activitybind30.Path = "task2_Properties";
		this.createTask2.MethodInvoking += new System.EventHandler(this.createTask2_MethodInvoking);
		this.createTask2.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind29)));
		this.createTask2.SetBinding(Microsoft.SharePoint.WorkflowActions.CreateTask.TaskPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind30)));
		// 
		// while1
		// 
		this.while1.Activities.Add(this.sequence1);
		codecondition2.Condition += new System.EventHandler<System.Workflow.Activities.ConditionalEventArgs>(this.task1_Approved);
		this.while1.Condition = codecondition2;
		this.while1.Name = "while1";
		// 
		// task4
		// 
		this.task4.Activities.Add(this.createTask4);
		this.task4.Activities.Add(this.onTaskChanged4);
		this.task4.Activities.Add(this.completeTask4);
		this.task4.Activities.Add(this.deleteTask4);
		this.task4.Name = "task4";
		// 
		// task3
		// 
		this.task3.Activities.Add(this.createTask3);
		this.task3.Activities.Add(this.onTaskChanged3);
		this.task3.Activities.Add(this.completeTask3);
		this.task3.Activities.Add(this.deleteTask3);
		this.task3.Name = "task3";
		// 
		// sequence2
		// 
		this.sequence2.Activities.Add(this.while1);
		this.sequence2.Activities.Add(this.createTask2);
		this.sequence2.Activities.Add(this.onTaskChanged2);
		this.sequence2.Activities.Add(this.completeTask2);
		this.sequence2.Activities.Add(this.deleteTask2);
		this.sequence2.Name = "sequence2";
		// 
		// code
		// 
		this.code.Name = "code";
		this.code.ExecuteCode += new System.EventHandler(this.customCode);
		// 
		// parallel
		// 
		this.parallel.Activities.Add(this.task3);
		this.parallel.Activities.Add(this.task4);
		this.parallel.Name = "parallel";
		// 
		// while2
		// 
		this.while2.Activities.Add(this.sequence2);
		codecondition3.Condition += new System.EventHandler<System.Workflow.Activities.ConditionalEventArgs>(this.task2_Approved);
		this.while2.Condition = codecondition3;
		this.while2.Name = "while2";
		// 
		// sequence3
		// 
		this.sequence3.Activities.Add(this.while2);
		this.sequence3.Activities.Add(this.parallel);
		this.sequence3.Activities.Add(this.code);
		this.sequence3.Name = "sequence3";
		// 
		// while3
		// 
		this.while3.Activities.Add(this.sequence3);
		codecondition4.Condition += new System.EventHandler<System.Workflow.Activities.ConditionalEventArgs>(this.final_Approved);
		this.while3.Condition = codecondition4;
		this.while3.Name = "while3";
		// 
		// onWorkflowActivated
		// 
		activitybind31.Name = "Workflow1";
		activitybind31.Path = "workflowId";
		correlationtoken6.Name = "workflowToken";
		correlationtoken6.OwnerActivityName = "Workflow1";
		this.onWorkflowActivated.CorrelationToken = correlationtoken6;
		this.onWorkflowActivated.EventName = "OnWorkflowActivated";
		this.onWorkflowActivated.Name = "onWorkflowActivated";
		activitybind32.Name = "Workflow1";
		activitybind32.Path = "workflowProperties";
		this.onWorkflowActivated.Invoked += new System.EventHandler<System.Workflow.Activities.ExternalDataEventArgs>(this.onWorkflowActivated_Invoked);
		this.onWorkflowActivated.SetBinding(Microsoft.SharePoint.WorkflowActions.OnWorkflowActivated.WorkflowIdProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind31)));
		this.onWorkflowActivated.SetBinding(Microsoft.SharePoint.WorkflowActions.OnWorkflowActivated.WorkflowPropertiesProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind32)));
		// 
		// Workflow1
		// 
		this.Activities.Add(this.onWorkflowActivated);
		this.Activities.Add(this.while3);
		this.Name = "Workflow1";
		this.CanModifyActivities = false;

	}

	#region Properties

	/// <summary>
	/// The task Id and Properties fields are looked up by name through the ActivityBind paths in
	/// InitializeComponent, so renaming one breaks its binding.
	/// </summary>
	public Guid workflowId = default(System.Guid);
	public SPWorkflowActivationProperties workflowProperties = new SPWorkflowActivationProperties();
	public Guid task1_Id = default(System.Guid);
	public SPWorkflowTaskProperties task1_Properties = new SPWorkflowTaskProperties();
	public Guid task0_Id = default(System.Guid);
	public SPWorkflowTaskProperties task0_Properties = new SPWorkflowTaskProperties();
	/// <summary>
	/// runTask1 starts true, so the first if/else pass creates task1 rather than task0.
	/// </summary>
	private bool runTask1 = true;
	/// <summary>
	/// Each while loop repeats while its flag is false; the outer loop repeats unless both the
	/// task3 and task4 flags are true.
	/// </summary>
	private bool task1Approved = false;
	private bool task2Approved = false;
	private bool task3Approved = false;
	private bool task4Approved = false;
	public Guid task2_Id = default(System.Guid);
	public SPWorkflowTaskProperties task2_Properties = new SPWorkflowTaskProperties();
	public Guid task3_Id = default(System.Guid);
	public SPWorkflowTaskProperties task3_Properties = new SPWorkflowTaskProperties();
	public Guid task4_Id = default(System.Guid);
	public SPWorkflowTaskProperties task4_Properties = new SPWorkflowTaskProperties();

	/// <summary>
	/// Both are set once at activation from the item's display name. The reject title goes on
	/// task0, and on task1 after a later rejection.
	/// </summary>
	private string approveItemTitle;
	private string rejectItemTitle;
	#endregion

	public Workflow1() {
		InitializeComponent();
	}

	/// <summary>
	/// For example, AssignedTo "userA" with comments "ok" gives "userA : ok\n". A task without a
	/// comments key adds "", so callers can concatenate any tasks.
	/// </summary>
	private string PersonSayComment(SPWorkflowTaskProperties task) {
		if (task.ExtendedProperties.Contains("comments"))
			return task.AssignedTo + " : " +
				task.ExtendedProperties["comments"] + "\n";
		else
			return "";
	}

	//得到下一个审批人的displayname
	private string GetNextAssigneeDisplayname(String assigneeXml) {
		// Parses contact XML from a task reply against the current web. An empty or null result
		// gives "" as the display name.
		Contact[] assigneeContacts = Contact.ToContacts(assigneeXml, workflowProperties.Web);
		return ((assigneeContacts != null && assigneeContacts.Length > 0 && assigneeContacts[0] != null)) ? assigneeContacts[0].DisplayName : "";
	}

	//初始化工作流
	private void onWorkflowActivated_Invoked(object sender, ExternalDataEventArgs e) {
		workflowId = workflowProperties.WorkflowId;
		approveItemTitle = "请审批 " + workflowProperties.Item.DisplayName;
		rejectItemTitle = workflowProperties.Item.DisplayName + " 被退回，请审批。";
		// The reader's XmlResolver is cleared so parsing the initiation data does not fetch
		// external resources.
		XmlSerializer serializer = new XmlSerializer(typeof(Init));
		XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(workflowProperties.InitiationData));
		reader.XmlResolver = null;
		Init init = (Init)serializer.Deserialize(reader);

		//退回的流程，通知发起人再次审批
		task0_Properties.Title = rejectItemTitle;
		// task0 is prepared here but only created after a task1 rejection. It carries the
		// initiation comments back to the originator.
		task0_Properties.AssignedTo = workflowProperties.Originator;
		task0_Properties.ExtendedProperties["comments"] = init.comments;

		task1_Properties.Title = approveItemTitle;
		// An empty contact array makes this index throw.
		task1_Properties.AssignedTo = init.contact[0].DisplayName;
	}

	//while条件 如果task1没有结束
	private void task1_Approved(object sender, ConditionalEventArgs e) {
		e.Result = !task1Approved;
	}

	//ifElse条件 是否运行task1，否则运行task0
	private void task1_Run(object sender, ConditionalEventArgs e) {
		e.Result = runTask1;
	}

	//通知，会签人员对task1的进行审批，创建审批task
	private void createTask1_MethodInvoking(object sender, EventArgs e) {
		// The Guid is regenerated on every creation because this step can run many times, each run
		// creating a separate task.
		task1_Id = Guid.NewGuid();
		task1_Properties.TaskType = 1;
		// The originator's task0 reply goes before; replies to tasks 2 to 4 from an earlier round,
		// if any, go after.
		task1_Properties.ExtendedProperties["beforeComments"] = PersonSayComment(task0_Properties);
		task1_Properties.ExtendedProperties["afterComments"] = PersonSayComment(task2_Properties) + PersonSayComment(task3_Properties) + PersonSayComment(task4_Properties);
	}

	//task1 响应-获取task1的审批结果，如果task1的审批为通过true，则继续下面的审批。
	private void onTaskChanged1_Invoked(object sender, ExternalDataEventArgs e) {
		// Clearing runTask1 makes a rejected task1 lead to task0 on the next while1 pass. A
		// missing approved key, or a value other than true or false, throws here.
		runTask1 = false;
		task1Approved = bool.Parse(task1_Properties.ExtendedProperties["approved"].ToString());
		if (task1Approved) {
			task2_Properties.Title = approveItemTitle;
			task2_Properties.AssignedTo = GetNextAssigneeDisplayname(task1_Properties.ExtendedProperties["contact"].ToString());
		}

	}

	//退回发起人，创建task0
	private void createTask0_MethodInvoking(object sender, EventArgs e) {
		task0_Id = Guid.NewGuid();
		task0_Properties.TaskType = 0;
		// task0 gathers every other approver's reply, so the originator sees all of them.
		task0_Properties.ExtendedProperties["afterComments"] = PersonSayComment(task1_Properties) + PersonSayComment(task2_Properties) + PersonSayComment(task3_Properties) + PersonSayComment(task4_Properties);
	}

	//task0 响应-重新指定task1的审批人
	private void onTaskChanged0_Invoked(object sender, ExternalDataEventArgs e) {
		// The next while1 pass goes back to task1, assigned to the contact the originator chose.
		runTask1 = true;
		task1_Properties.Title = approveItemTitle;
		task1_Properties.AssignedTo = GetNextAssigneeDisplayname(task0_Properties.ExtendedProperties["contact"].ToString());
	}

	//while条件 如果task2没有通过
	private void task2_Approved(object sender, ConditionalEventArgs e) {
		e.Result = !task2Approved;
	}

	/// <summary>
	/// task2's activities share a token owned by sequence2, the body of while2; the other tokens
	/// are owned by their own task branch or sequence.
	/// </summary>
	private void createTask2_MethodInvoking(object sender, EventArgs e) {
		task2_Id = Guid.NewGuid();
		task2_Properties.TaskType = 2;
		task2_Properties.ExtendedProperties["beforeComments"] = PersonSayComment(task0_Properties) + PersonSayComment(task1_Properties);
		task2_Properties.ExtendedProperties["afterComments"] = PersonSayComment(task3_Properties) + PersonSayComment(task4_Properties);
	}

	//task2 响应-获取task2的审批结果，如果task2的审批为通过true，则继续下面的审批。
	private void onTaskChanged2_Invoked(object sender, ExternalDataEventArgs e) {
		// On approval, contact1 and contact2 from the reply choose the parallel approvers. On
		// rejection, while2 repeats and while1 runs task1 again under the returned-item title.
		task2Approved = bool.Parse(task2_Properties.ExtendedProperties["approved"].ToString());
		if (task2Approved) {
			//task3审批
			task3_Properties.Title = approveItemTitle;
			task3_Properties.AssignedTo = GetNextAssigneeDisplayname(task2_Properties.ExtendedProperties["contact1"].ToString());
			//task4审批,并行
			task4_Properties.Title = approveItemTitle;
			task4_Properties.AssignedTo = GetNextAssigneeDisplayname(task2_Properties.ExtendedProperties["contact2"].ToString());
		}
		else {
			//重新运行task1
			runTask1 = true;
			task1Approved = false;
			task1_Properties.Title = rejectItemTitle;
		}

	}

	//while条件 如果task3或task4没有通过
	private void final_Approved(object sender, ConditionalEventArgs e) {
		// For example, task3 approved and task4 rejected gives !(true && false) = true, so while3
		// runs the whole chain again from task1.
		e.Result = !(task3Approved && task4Approved);
	}

	//创建审批task3
	private void createTask3_MethodInvoking(object sender, EventArgs e) {
		task3_Id = Guid.NewGuid();
		task3_Properties.TaskType = 3;
		task3_Properties.ExtendedProperties["beforeComments"] = PersonSayComment(task0_Properties) + PersonSayComment(task1_Properties) + PersonSayComment(task2_Properties);
	}

	//创建审批task4
	private void createTask4_MethodInvoking(object sender, EventArgs e) {
		task4_Id = Guid.NewGuid();
		// task4 uses the same TaskType value 3 and the same beforeComments as task3.
		task4_Properties.TaskType = 3;
		task4_Properties.ExtendedProperties["beforeComments"] = PersonSayComment(task0_Properties) + PersonSayComment(task1_Properties) + PersonSayComment(task2_Properties);
	}

	//task3及task4-根据task3及task4的审批结果，决定下次是否循环
	private void customCode(object sender, EventArgs e) {
		// Runs only after both parallel tasks finish. Any rejection clears the earlier flags, so
		// the next while3 pass restarts at task1 instead of skipping while1 and while2. The task3
		// and task4 flags are overwritten when those tasks are answered again.
		if (!(task3Approved && task4Approved)) {
			runTask1 = true;
			task1Approved = false;
			task2Approved = false;
			task1_Properties.Title = rejectItemTitle;
		}
	}

	//task3 响应-获取task3的审批结果，
	private void onTaskChanged3_Invoked(object sender, ExternalDataEventArgs e) {
		// Each parallel branch writes only its own flag. The two flags are combined by customCode
		// and final_Approved after the parallel activity completes.
		task3Approved = bool.Parse(task3_Properties.ExtendedProperties["approved"].ToString());
	}
	private void onTaskChanged4_Invoked(object sender, ExternalDataEventArgs e) {
		task4Approved = bool.Parse(task4_Properties.ExtendedProperties["approved"].ToString());
	}



}
}
