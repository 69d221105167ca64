//拖动组件添加滚动条组件后，生成代码会自动添加面板样式，故重新命名一次


class UIDraggablePanel : UIScrollView
{

}
