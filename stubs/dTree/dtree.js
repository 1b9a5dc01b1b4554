// Stand-in for the dTree folder-tree script of the HTML exports: a small own implementation of the calls the exporters write.

// A tree named after the global variable holding it, so that the written links can call it back
function dTree(name)
{
	this.name = name;
	this.config = { useSelection: true, inOrder: false, useLines: true, folderLinks: true, useIcons: true };
	this.nodes = [];
	this.selected = null;
}

// Adds a node; html is its content, icon an optional picture drawn before it
dTree.prototype.add = function(id, pid, html, icon)
{
	this.nodes.push({ id: id, pid: pid, html: html, icon: icon, open: false, kids: false });
};

// Indexes of the children of the node at index i (with inOrder, children always come after their parent)
dTree.prototype.children = function(i)
{
	var r = [];
	for (var j = this.config.inOrder ? i + 1 : 0; j < this.nodes.length; j++)
		if (this.nodes[j].pid == this.nodes[i].id) r.push(j);
	return r;
};

dTree.prototype.find = function(id)
{
	for (var i = 0; i < this.nodes.length; i++)
		if (this.nodes[i].id == id) return this.nodes[i];
	return null;
};

dTree.prototype.elementId = function(prefix, node)
{
	return prefix + this.name + '_' + node.id;
};

dTree.prototype.toggleImg = function(node)
{
	return 'img/' + (this.config.useLines ? '' : 'nolines_') + (node.open ? 'minus' : 'plus') + '.gif';
};

// HTML of the node at index i and, below it in a clip block, of its children
dTree.prototype.draw = function(i)
{
	var node = this.nodes[i], c = this.config, kids = this.children(i), h = '<div class="dTreeNode">';
	node.kids = kids.length > 0;
	if (c.useIcons)
	{
		if (node.kids)
			h += '<a href="javascript: ' + this.name + '.o(' + node.id + ');"><img id="' + this.elementId('j', node) + '" src="' + this.toggleImg(node) + '" alt=""/></a>';
		else if (node.pid != -1)
			h += '<img src="img/empty.gif" alt=""/>';
		if (node.icon || node.pid == -1)
			h += '<img src="' + (node.icon || 'img/base.gif') + '" alt=""/>';
	}
	h += '<a id="' + this.elementId('s', node) + '" class="' + (node == this.selected ? 'nodeSel' : 'node') + '"';
	if (c.useSelection || (node.kids && !c.folderLinks))
		h += ' href="javascript: ' + this.name + '.c(' + node.id + ');"';
	h += '>' + node.html + '</a></div>';
	if (node.kids)
	{
		h += '<div id="' + this.elementId('d', node) + '" class="clip" style="display:' + (node.open ? 'block' : 'none') + ';">';
		for (var k = 0; k < kids.length; k++)
			h += this.draw(kids[k]);
		h += '</div>';
	}
	return h;
};

// The whole tree, as written by document.write(tree)
dTree.prototype.toString = function()
{
	var h = '<div class="dtree">';
	for (var i = 0; i < this.nodes.length; i++)
		if (this.nodes[i].pid == -1) h += this.draw(i);
	return h + '</div>';
};

// Shows the open or closed state of a node already written in the page
dTree.prototype.update = function(node)
{
	var block = document.getElementById(this.elementId('d', node)), img = document.getElementById(this.elementId('j', node));
	if (block) block.style.display = node.open ? 'block' : 'none';
	if (img) img.src = this.toggleImg(node);
};

// Opens or closes a node
dTree.prototype.o = function(id)
{
	var node = this.find(id);
	node.open = !node.open;
	this.update(node);
};

// Click on a node: selects it and, for folders without links, opens or closes it
dTree.prototype.c = function(id)
{
	var node = this.find(id);
	if (this.config.useSelection)
	{
		if (this.selected) document.getElementById(this.elementId('s', this.selected)).className = 'node';
		document.getElementById(this.elementId('s', node)).className = 'nodeSel';
		this.selected = node;
	}
	if (node.kids && !this.config.folderLinks) this.o(id);
};

dTree.prototype.setAll = function(open)
{
	for (var i = 0; i < this.nodes.length; i++)
		if (this.nodes[i].kids)
		{
			this.nodes[i].open = open;
			this.update(this.nodes[i]);
		}
};

dTree.prototype.openAll = function() { this.setAll(true); };
dTree.prototype.closeAll = function() { this.setAll(false); };
