create table if not exists cost_zy_list(id integer,nid integer,zykid integer,zykmc text,code text,type text,path text,sortid integer);
insert into cost_zy_list(id,nid,zykid,zykmc,code,type,path,sortid) values
(1,1,1,'电力定额','dek','0','\定额文件\电力定额.crdb',1),(2,2,2,'补充定额','bcde','0','\定额文件\补充定额.crdb',2),
(3,3,3,'主材库','zck','3','\定额文件\电力定额.crdb',3),(4,4,4,'组件库','zjk','1','\定额文件\电力定额.crdb',4);
